using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Lantevia.Games {
	public class ShuffleManager : MonoBehaviour {
		/// <summary>
		/// Deals the positions of the living marbles out again among them at random.
		/// </summary>
		public void ApplyShuffle() {
			List<Transform> marbles = Cacheable<Death>.Cached.Values
				.Where(death => !death.IsDead && death.gameObject.activeInHierarchy)
				.Select(death => death.transform).ToList();
			List<Vector3> positions = marbles.Select(marble => marble.position).ToList();
			positions.Shuffle();
			for (int i = 0; i < marbles.Count; i++) {
				marbles[i].position = positions[i];
			}
		}
	}
}
