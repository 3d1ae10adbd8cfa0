using System.Collections;
using UnityEngine;

namespace Lantevia.Games {
	/// <summary>
	/// Plays _curve over _duration seconds (curve time 0 to its last key), handing each
	/// frame's value to Curve and ending on the last key's value.
	/// </summary>
	public abstract class GenericCurve : MonoBehaviour {
		[SerializeField] private AnimationCurve _curve;
		[SerializeField] private float _duration = 1f;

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
		}

		protected abstract void StartCurve();

		protected abstract void Curve(float curveValue);
	}
}
