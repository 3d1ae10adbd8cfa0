using UnityEngine;
using UnityEngine.Events;
using UnityEvents;
using XScripts.Events;

namespace Lantevia.Games {
	/// <summary>
	/// Counts the round's time down from MaxGameTime with the frames while not paused. OnTick
	/// gets the whole seconds left each time they change, OnTimeUp fires once at zero.
	/// </summary>
	public class GameTimer : MonoBehaviour {
		[SerializeField] private float _maxGameTime = 60f;
		[SerializeField] private bool _isPaused;

		public I OnTick = new I();
		public UnityEvent OnTimeUp = new UnityEvent();

		private float _remainingTime;
		private int _shownSeconds;
		private bool _timeUp;

		public float MaxGameTime { get { return _maxGameTime; } }
		public float RemainingTime { get { return _remainingTime; } }
		public bool IsPaused { get { return _isPaused; } }

		private void Start() {
			_remainingTime = _maxGameTime;
			_shownSeconds = Mathf.CeilToInt(_remainingTime);
			OnTick.Invoke(_shownSeconds);
		}

		private void Update() {
			if (_isPaused || _timeUp) {
				return;
			}
			_remainingTime = Mathf.Max(0f, _remainingTime - Time.deltaTime);
			int seconds = Mathf.CeilToInt(_remainingTime);
			if (seconds != _shownSeconds) {
				_shownSeconds = seconds;
				OnTick.Invoke(seconds);
			}
			if (_remainingTime <= 0f) {
				_timeUp = true;
				OnTimeUp.Invoke();
			}
		}

		public void AddTime(float seconds) {
			_remainingTime += seconds;
		}

		/// <summary>
		/// Lengthens the round: the maximum and the time left both grow.
		/// </summary>
		public void ModifyMaxGameTime(float seconds) {
			_maxGameTime += seconds;
			_remainingTime += seconds;
		}

		private void PauseTimer() {
			_isPaused = true;
		}

		private void UnpauseTimer() {
			_isPaused = false;
		}

		private void OnEnable() {
			XMessaging.AddGlobalEventListener("PauseTimers", PauseTimer);
			XMessaging.AddGlobalEventListener("UnpauseTimers", UnpauseTimer);
		}

		private void OnDisable() {
			XMessaging.RemoveGlobalEventListener("PauseTimers", PauseTimer);
			XMessaging.RemoveGlobalEventListener("UnpauseTimers", UnpauseTimer);
		}
	}
}
