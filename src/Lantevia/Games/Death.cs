using UnityEngine;

namespace Lantevia.Games {
	/// <summary>
	/// Marks a marble dead and tells its FSM, which plays the death and returns it to the pool.
	/// A marble spawned again from its pool is alive again.
	/// </summary>
	public class Death : Cacheable<Death> {
		public bool IsDead { get; private set; }

		private void OnEnable() {
			IsDead = false;
		}

		/// <summary>
		/// With animate set, the marble's TargetedAnimation fires first so the coin and relic
		/// charge fly-ins start from it.
		/// </summary>
		public void Kill(bool animate) {
			if (animate) {
				var targetedAnimation = GetComponent<TargetedAnimation>();
				if (targetedAnimation != null) {
					targetedAnimation.Animate();
				}
			}
			InvokeKillEvent("KILL");
		}

		public void InvokeKillEvent(string eventName) {
			IsDead = true;
			GetComponentInChildren<PlayMakerFSM>().SendEvent(eventName);
		}
	}
}
