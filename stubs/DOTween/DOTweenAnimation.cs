// Stand-in for DOTween's DOTweenAnimation component: moves its transform from where it stands to endValueV3.
using UnityEngine;

namespace DG.Tweening {
	public class DOTweenAnimation : MonoBehaviour {
		public Vector3 endValueV3;
		public float duration = 1f;
		public bool isLocal;
		public bool autoPlay = true;
		public bool autoKill = true;

		Tween _tween;

		void Start() {
			if (_tween == null) CreateTween();
		}

		public void CreateTween() {
			if (_tween != null) _tween.Kill();
			Transform t = transform;
			// Builds a plain linear move; DOTween's component also applies its ease, delay and
			// loop settings.
			_tween = isLocal
				? DOTween.To(() => t.localPosition, v => t.localPosition = v, endValueV3, duration)
				: DOTween.To(() => t.position, v => t.position = v, endValueV3, duration);
			_tween.AutoKill = autoKill;
			_tween.Playing = autoPlay;
		}

		public void DOPlay() { _tween.Play(); }
		public void DOPlayForward() { _tween.PlayDirection(false); }
		public void DOPlayBackwards() { _tween.PlayDirection(true); }

		public void DORestart(bool fromHere = false) {
			if (fromHere) CreateTween();
			_tween.Restart(true);
		}
	}
}
