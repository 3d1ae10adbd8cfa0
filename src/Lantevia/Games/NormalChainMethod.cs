using System;
using System.Collections.Generic;
using UnityEngine;

namespace Lantevia.Games {
	/// <summary>
	/// A match of at least _bombLength marbles turns its last marble into a bomb.
	/// </summary>
	[CreateAssetMenu(menuName = "Config/NormalChainMethod")]
	public class NormalChainMethod : ChainMethod {
		public static event Action<Transform> OnConvertedToBomb;

		[SerializeField] private int _bombLength = 6;

		protected override MarbletypeHolder HandleMatch(List<MarbletypeHolder> chain) {
			if (chain.Count < _bombLength) {
				return null;
			}
			MarbletypeHolder last = chain[chain.Count - 1];
			Cacheable<Death>.Cached[last.gameObject].InvokeKillEvent("ON_BECOME_BOMB");
			OnConvertedToBomb?.Invoke(last.transform);
			return last;
		}
	}
}
