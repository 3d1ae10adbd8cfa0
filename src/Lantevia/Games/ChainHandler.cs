using System;
using System.Collections.Generic;
using UnityEngine;

namespace Lantevia.Games {
	/// <summary>
	/// Takes the chains the player draws and clears the ones that match.
	/// </summary>
	public class ChainHandler : MonoBehaviour {
		public static event Action<IEnumerable<MarbletypeHolder>> OnChain;

		[SerializeField] private SupermixManager _supermixManager;

		/// <summary>
		/// Asks the first marble's chain method (its supermix one while a supermix runs, where set).
		/// On a match raises OnChain and kills the marbles, but for one turned into a bomb.
		/// </summary>
		public bool HandleChain(List<MarbletypeHolder> chain) {
			if (chain.Count == 0) {
				return false;
			}
			Marbletype first = chain[0].Marbletype;
			ChainMethod method = first.ChainMethod;
			if (_supermixManager != null && _supermixManager.IsSupermix && first.SupermixChainMethod != null) {
				method = first.SupermixChainMethod;
			}
			if (!method.TryMatch(chain, out MarbletypeHolder bomb)) {
				return false;
			}
			OnChain?.Invoke(chain);
			foreach (MarbletypeHolder marble in chain) {
				if (marble != bomb) {
					Cacheable<Death>.Cached[marble.gameObject].Kill(true);
				}
			}
			return true;
		}
	}
}
