using UnityEngine;

namespace Lantevia.Games.UI.Pages {
	/// <summary>
	/// One page of a PageDeck; shows _focusedLook while focused and _unfocusedLook otherwise.
	/// </summary>
	public class PageCard : MonoBehaviour {
		[SerializeField] private GameObject _focusedLook;
		[SerializeField] private GameObject _unfocusedLook;

		public void EnterFocus() {
			_focusedLook.SetActive(true);
			_unfocusedLook.SetActive(false);
		}

		public void ExitFocus() {
			_focusedLook.SetActive(false);
			_unfocusedLook.SetActive(true);
		}
	}
}
