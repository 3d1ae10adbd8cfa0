using XScripts.Events;

namespace Lantevia.Games {
	/// <summary>
	/// Pauses and resumes every round timer (GameTimer, SupermixManager) through global events.
	/// </summary>
	public static class TimerUtility {
		public static void PauseTimers() {
			XMessaging.BroadcastGlobalEvent("PauseTimers");
		}

		public static void UnpauseTimers() {
			XMessaging.BroadcastGlobalEvent("UnpauseTimers");
		}
	}
}
