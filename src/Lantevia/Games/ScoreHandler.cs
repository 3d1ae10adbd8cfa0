using System.Collections.Generic;
using UnityEngine;

namespace Lantevia.Games {
	/// <summary>
	/// Adds up the ScoreValue of every marble of every chain cleared in the round.
	/// </summary>
	public class ScoreHandler : MonoBehaviour {
		public int TotalScore { get; private set; }

		private void HandleChain(IEnumerable<MarbletypeHolder> chain) {
			foreach (MarbletypeHolder marble in chain) {
				TotalScore += Mathf.RoundToInt(marble.Marbletype.ScoreValue);
			}
		}

		private void OnEnable() {
			ChainHandler.OnChain += HandleChain;
		}

		private void OnDisable() {
			ChainHandler.OnChain -= HandleChain;
		}
	}
}
