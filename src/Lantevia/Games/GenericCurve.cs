using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace Lantevia.Games {
	/// <summary>
	/// Plays _curve over _duration seconds (curve time 0 to its last key), handing each
	/// frame's value to Curve and ending on the last key's value; then raises _onCurveEnd (the
	/// scene hands the fly-in's end to JewelSelectionManager.OnFinishFlyIn).
	/// </summary>
	public abstract class GenericCurve : MonoBehaviour {
		[SerializeField] private AnimationCurve _curve;
		[SerializeField] private float _duration = 1f;
		[SerializeField] private UnityEvent _onCurveEnd = new UnityEvent();

		private Coroutine _playing;

		public void PlayCurve() {
			StartCurve();
			if (_playing != null) {
				StopCoroutine(_playing);
			}
			_playing = StartCoroutine(CoPlay());
		}

		private IEnumerator CoPlay() {
			Keyframe last = _curve[_curve.length - 1];
			for (float time = 0; time < _duration; time += Time.deltaTime) {
				Curve(_curve.Evaluate(last.time * time / _duration));
				yield return null;
			}
			Curve(last.value);
			_playing = null;
			_onCurveEnd.Invoke();
		}

		protected abstract void StartCurve();

		protected abstract void Curve(float curveValue);
	}
}
