using UnityEngine;

namespace Lantevia.Games {
	/// <summary>
	/// Counts the coins earned in the round.
	/// </summary>
	public class CoinHandler : MonoBehaviour {
		public int CoinCount { get; private set; }

		public void AddToCount(int value) {
			CoinCount += value;
		}
	}
}
