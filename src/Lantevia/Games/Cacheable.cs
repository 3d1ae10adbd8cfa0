using System.Collections.Generic;
using UnityEngine;

namespace Lantevia.Games {
	/// <summary>
	/// Keeps every live component of type T reachable by its GameObject, so hot paths skip
	/// GetComponent. Entries stay while the object exists, also while it is despawned.
	/// </summary>
	public abstract class Cacheable<T> : MonoBehaviour where T : Cacheable<T> {
		public static Dictionary<GameObject, T> Cached = new Dictionary<GameObject, T>();

		private void Awake() {
			Cached[gameObject] = (T)this;
		}

		private void OnDestroy() {
			Cached.Remove(gameObject);
		}
	}
}
