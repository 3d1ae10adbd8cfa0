using UnityEngine;
using UnityEvents;

namespace Lantevia.Games {
	/// <summary>
	/// Counts the coins earned in the round. OnCountChanged carries the new count (CoinPulser.SetTextTo).
	/// </summary>
	public class CoinHandler : MonoBehaviour {
		public I OnCountChanged = new I();

		public int CoinCount { get; private set; }

		public void AddToCount(int value) {
			CoinCount += value;
			OnCountChanged.Invoke(CoinCount);
		}
	}
}
