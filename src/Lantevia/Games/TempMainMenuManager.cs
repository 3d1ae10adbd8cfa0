using UnityEngine;

namespace Lantevia.Games {
	/// <summary>
	/// Main menu hooks for the relic page; the chosen relic is kept where RelicSelectionManager reads it.
	/// </summary>
	public class TempMainMenuManager : MonoBehaviour {
		public bool RelicShown { get; private set; }

		public void SetRelicShown() {
			RelicShown = true;
		}

		public void OnRelicSelect(int index) {
			PlayerPrefs.SetInt(RelicSelectionManager.RelicSelectedPrefKey, index);
		}
	}
}
