using System.Collections.Generic;
using UnityEngine;

namespace Lantevia.Games {
	/// <summary>
	/// Highlights marbles picked by something other than the player's drawing (relic powers).
	/// </summary>
	public class ChainHighlightHandler : MonoBehaviour {
		[SerializeField] private string _highlightEvent = "HIGHLIGHT";

		public void ManualHandleChain(List<MarbletypeHolder> chain) {
			foreach (MarbletypeHolder marble in chain) {
				marble.GetComponentInChildren<PlayMakerFSM>().SendEvent(_highlightEvent);
			}
		}
	}
}
