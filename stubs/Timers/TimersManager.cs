// Stand-in for the Timers asset (Timers.TimersManager): callbacks fired after a time, counted with the frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Timers {
	public class TimersManager : MonoBehaviour {
		class Timer {
			public UnityEngine.Object Owner;
			public float Left;
			public Action Callback;
		}

		static TimersManager _instance;
		readonly List<Timer> _timers = new List<Timer>();

		static TimersManager Instance {
			get {
				if (_instance == null) _instance = new GameObject("[TimersManager]").AddComponent<TimersManager>();
				return _instance;
			}
		}

		// A timer is known by its callback: setting it again starts it over.
		public static void SetTimer(UnityEngine.Object owner, float seconds, Action callback) {
			ClearTimer(callback);
			Instance._timers.Add(new Timer { Owner = owner, Left = seconds, Callback = callback });
		}

		public static void ClearTimer(Action callback) {
			// Clearing makes no manager: one made while a scene tears down would be left behind.
			if (_instance != null) _instance._timers.RemoveAll(t => t.Callback.Equals(callback));
		}

		void Update() {
			foreach (Timer t in _timers.ToArray()) {
				if (!_timers.Contains(t)) continue;
				if (t.Owner == null) {
					_timers.Remove(t);
					continue;
				}
				t.Left -= Time.deltaTime;
				if (t.Left > 0f) continue;
				_timers.Remove(t);
				t.Callback();
			}
		}
	}
}
