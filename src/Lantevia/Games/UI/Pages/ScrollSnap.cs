/*
 * Moves the assigned scroll view's horizontal scroll to a normalized position, where 0 shows the
 * left edge and 1 the right.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Lantevia.Games.UI.Pages {
	public class ScrollSnap : MonoBehaviour {
		[SerializeField] private ScrollRect _scrollRect;

		public void ActivateSnap(float value) {
			_scrollRect.horizontalNormalizedPosition = value;
		}
	}
}
