using System;
using System.Collections.Generic;

namespace XScripts.Events {
	/// <summary>
	/// Global events by name: every listener added under a name runs when that name is broadcast.
	/// </summary>
	public static class XMessaging {
		private static readonly Dictionary<string, Action> _listeners = new Dictionary<string, Action>();

		public static void AddGlobalEventListener(string eventName, Action listener) {
			_listeners.TryGetValue(eventName, out var current);
			_listeners[eventName] = current + listener;
		}

		public static void RemoveGlobalEventListener(string eventName, Action listener) {
			if (_listeners.TryGetValue(eventName, out var current)) {
				_listeners[eventName] = current - listener;
			}
		}

		public static void BroadcastGlobalEvent(string eventName) {
			if (_listeners.TryGetValue(eventName, out var current)) {
				current?.Invoke();
			}
		}
	}
}
