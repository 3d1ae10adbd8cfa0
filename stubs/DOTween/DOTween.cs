// Stand-in for DOTween (DG.Tweening): linear tweens and sequences that advance with the engine's frames.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {
	public delegate void TweenCallback();
	public delegate T DOGetter<T>();
	public delegate void DOSetter<T>(T value);

	public abstract class Tween {
		internal bool AutoKill = true, SpeedBased, Playing = true, Backwards, Complete, Killed;
		internal float Elapsed;
		internal TweenCallback Completed;

		internal abstract float Duration { get; }
		internal virtual void Prepare() { }
		internal abstract void Apply(float time);

		internal void Advance(float dt) {
			Prepare();
			Elapsed = Mathf.Clamp(Elapsed + (Backwards ? -dt : dt), 0f, Duration);
			Apply(Elapsed);
			if (Backwards ? Elapsed > 0f : Elapsed < Duration) return;
			Playing = false;
			if (Backwards) return;
			Complete = true;
			if (Completed != null) Completed();
		}

		public bool IsComplete() { return Complete; }
		public void Play() { Playing = true; }
		public void Pause() { Playing = false; }

		/// <summary>
		/// includeDelay is ignored because these tweens have no delay; in DOTween a true value
		/// replays the tween's delay on restart.
		/// </summary>
		public void Restart(bool includeDelay = true) {
			if (Killed) return;
			Elapsed = 0f;
			Backwards = false;
			Complete = false;
			Apply(0f);
			Playing = true;
		}

		internal void PlayDirection(bool backwards) {
			Backwards = backwards;
			Complete = false;
			Playing = true;
		}

		internal void Kill() {
			Killed = true;
			Playing = false;
			DOTween.Runner.Tweens.Remove(this);
		}
	}

	public class Tweener : Tween {
		readonly DOGetter<Vector3> _get;
		readonly DOSetter<Vector3> _set;
		readonly Vector3 _end;
		float _duration;
		Vector3 _from;
		bool _started;

		internal Tweener(DOGetter<Vector3> get, DOSetter<Vector3> set, Vector3 end, float duration) {
			_get = get;
			_set = set;
			_end = end;
			_duration = duration;
		}

		internal override float Duration { get { return _duration; } }

		internal override void Prepare() {
			if (_started) return;
			_started = true;
			_from = _get();
			// Speed based: the duration given was units per second.
			if (SpeedBased) _duration = _duration > 0f ? Vector3.Distance(_from, _end) / _duration : 0f;
		}

		internal override void Apply(float time) {
			Prepare();
			// Interpolates linearly, whereas a DOTween tween with no ease set uses OutQuad, so
			// positions part way through differ from the library's.
			_set(Vector3.Lerp(_from, _end, _duration > 0f ? time / _duration : 1f));
		}
	}

	public class Sequence : Tween {
		readonly List<Tween> _items = new List<Tween>();
		readonly List<float> _starts = new List<float>();
		readonly List<bool> _begun = new List<bool>();
		float _lastStart, _lastTime;

		internal override float Duration {
			get {
				float d = 0f;
				for (int i = 0; i < _items.Count; i++) d = Mathf.Max(d, _starts[i] + _items[i].Duration);
				return d;
			}
		}

		public Sequence Append(Tween t) { return Insert(Duration, t); }
		public Sequence Join(Tween t) { return Insert(_lastStart, t); }

		Sequence Insert(float at, Tween t) {
			DOTween.Runner.Tweens.Remove(t);
			_lastStart = at;
			_items.Add(t);
			_starts.Add(at);
			_begun.Add(false);
			return this;
		}

		internal override void Apply(float time) {
			// Going back, later items are rewound first so the earliest start values win.
			bool back = time < _lastTime;
			_lastTime = time;
			for (int n = 0; n < _items.Count; n++) {
				int i = back ? _items.Count - 1 - n : n;
				if (time < _starts[i] && !_begun[i]) continue;
				_begun[i] = true;
				_items[i].Prepare();
				_items[i].Apply(Mathf.Clamp(time - _starts[i], 0f, _items[i].Duration));
			}
		}
	}

	public static class DOTween {
		static TweenRunner _runner;

		internal static TweenRunner Runner {
			get {
				if (_runner == null) _runner = new GameObject("[DOTween]").AddComponent<TweenRunner>();
				return _runner;
			}
		}

		public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) {
			var t = new Tweener(getter, setter, endValue, duration);
			Runner.Tweens.Add(t);
			return t;
		}

		public static Sequence Sequence() {
			var s = new Sequence();
			Runner.Tweens.Add(s);
			return s;
		}
	}

	public static class TweenSettingsExtensions {
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.Completed = action; return t; }
		public static T SetSpeedBased<T>(this T t) where T : Tween { t.SpeedBased = true; return t; }
		public static T SetAutoKill<T>(this T t, bool autoKill) where T : Tween { t.AutoKill = autoKill; return t; }
	}

	public static class ShortcutExtensions {
		public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration) {
			return DOTween.To(() => new Vector3(0f, target.anchoredPosition.y, 0f),
				v => target.anchoredPosition = new Vector2(target.anchoredPosition.x, v.y),
				new Vector3(0f, endValue, 0f), duration);
		}
	}

	internal class TweenRunner : MonoBehaviour {
		internal readonly List<Tween> Tweens = new List<Tween>();

		void Update() {
			foreach (Tween t in Tweens.ToArray()) {
				if (t.Killed || !t.Playing || t.Complete) continue;
				t.Advance(Time.deltaTime);
				if (t.Complete && t.AutoKill) t.Kill();
			}
		}
	}
}
