// Stand-in for Unity UI (UnityEngine.UI) and TextMesh Pro (TMPro): components keep their state, nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	[RequireComponent(typeof(RectTransform))]
	public class Graphic : UIBehaviour {
		public Color color = Color.white;
		public Material material;
		public bool raycastTarget = true;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}
	public class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic {
		public enum Type { Simple, Sliced, Tiled, Filled }
		Sprite _overrideSprite;
		public Sprite sprite;
		public Sprite overrideSprite { get { return _overrideSprite != null ? _overrideSprite : sprite; } set { _overrideSprite = value; } }
		[SerializeField] float _fillAmount = 1;
		public float fillAmount { get { return _fillAmount; } set { _fillAmount = Mathf.Clamp01(value); } }
		public Type type;
		public bool preserveAspect;
	}

	public class Text : MaskableGraphic {
		public string text = "";
	}

	public class Selectable : UIBehaviour {
		public bool interactable = true;
	}

	public class Button : Selectable {
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Slider : Selectable {
		[Serializable] public class SliderEvent : UnityEvent<float> { }
		float _value;
		public float minValue = 0, maxValue = 1;
		public SliderEvent onValueChanged = new SliderEvent();
		public float value {
			get { return _value; }
			set {
				var v = Mathf.Clamp(value, minValue, maxValue);
				if (v == _value) return;
				_value = v;
				onValueChanged.Invoke(v);
			}
		}
	}

	[RequireComponent(typeof(RectTransform))]
	public class ScrollRect : UIBehaviour {
		[Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }
		Vector2 _normalizedPosition;
		public RectTransform content;
		public ScrollRectEvent onValueChanged = new ScrollRectEvent();
		public Vector2 normalizedPosition {
			get { return _normalizedPosition; }
			set { if (value == _normalizedPosition) return; _normalizedPosition = value; onValueChanged.Invoke(value); }
		}
		public float horizontalNormalizedPosition {
			get { return _normalizedPosition.x; }
			set { normalizedPosition = new Vector2(value, _normalizedPosition.y); }
		}
		public float verticalNormalizedPosition {
			get { return _normalizedPosition.y; }
			set { normalizedPosition = new Vector2(_normalizedPosition.x, value); }
		}
	}

	[RequireComponent(typeof(RectTransform))]
	public class LayoutGroup : UIBehaviour { }
	public class HorizontalOrVerticalLayoutGroup : LayoutGroup {
		public float spacing;
	}
	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
}

namespace TMPro {
	using UnityEngine;
	using UnityEngine.UI;

	public class TMP_Text : MaskableGraphic {
		public string text = "";
		public float fontSize = 36;
	}
	public class TextMeshProUGUI : TMP_Text { }
	public class TextMeshPro : TMP_Text { }

	public class TMP_InputField : Selectable {
		[Serializable] public class SubmitEvent : UnityEngine.Events.UnityEvent<string> { }
		public string text = "";
		public SubmitEvent onSubmit = new SubmitEvent();
	}

	public class TMP_Dropdown : Selectable {
		[Serializable] public class OptionData {
			public string text;
			public OptionData(string text) { this.text = text; }
		}
		[Serializable] public class DropdownEvent : UnityEngine.Events.UnityEvent<int> { }
		public List<OptionData> options = new List<OptionData>();
		public int value;
		public DropdownEvent onValueChanged = new DropdownEvent();
	}
}
