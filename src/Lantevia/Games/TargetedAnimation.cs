using System;
using UnityEngine;

namespace Lantevia.Games {
	/// <summary>
	/// Starts the fly-in effects (coins, relic charges) from this marble.
	/// </summary>
	public class TargetedAnimation : MonoBehaviour {
		public static event Action<Transform> OnAnimate;

		public void Animate() {
			OnAnimate?.Invoke(transform);
		}
	}
}
