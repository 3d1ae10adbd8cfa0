// Stand-in for DoozyUI: UI elements shown and hidden by name and category, notifications and buttons.
using System.Collections.Generic;
using UnityEngine;

namespace DoozyUI {
	public class UIManager : MonoBehaviour {
		public const string DefaultCategory = "Uncategorized";
		static UIManager _instance;
		readonly HashSet<string> _visible = new HashSet<string>();

		static UIManager Instance {
			get {
				if (_instance == null) _instance = new GameObject("[UIManager]").AddComponent<UIManager>();
				return _instance;
			}
		}

		static string Key(string elementName, string elementCategory) { return elementCategory + "/" + elementName; }

		public static void ShowUiElement(string elementName, string elementCategory) {
			Instance._visible.Add(Key(elementName, elementCategory));
		}

		public static void HideUiElement(string elementName, string elementCategory) {
			Instance._visible.Remove(Key(elementName, elementCategory));
		}

		// Without a category the element is looked up in the default category.
		public static void HideUiElement(string elementName, bool instantAction) {
			HideUiElement(elementName, DefaultCategory);
		}

		// Host side: whether an element is showing.
		public static bool IsVisible(string elementName, string elementCategory) {
			return Instance._visible.Contains(Key(elementName, elementCategory));
		}
	}

	// A shown notification; hiding it removes it from the scene.
	public class UINotification : MonoBehaviour {
		public void HideNotification(bool forced) { Destroy(gameObject); }
	}

	public class UIButton : MonoBehaviour {
		public bool Interactable { get; private set; } = true;

		public void EnableButton() { Interactable = true; }
		public void DisableButton() { Interactable = false; }
	}
}
