// Stand-in for Unity UI (UnityEngine.UI) and TextMesh Pro (TMPro): components keep their state, nothing is drawn.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	[RequireComponent(typeof(RectTransform))]
	public class Graphic : UIBehaviour {
		public Color color = Color.white;
		public Material material;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}
	public class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic {
		Sprite _overrideSprite;
		public Sprite sprite;
		public Sprite overrideSprite { get { return _overrideSprite != null ? _overrideSprite : sprite; } set { _overrideSprite = value; } }
		[SerializeField] float _fillAmount = 1;
		public float fillAmount { get { return _fillAmount; } set { _fillAmount = Mathf.Clamp01(value); } }
	}

	public class Slider : UIBehaviour {
		[Serializable] public class SliderEvent : UnityEvent<float> { }
		float _value;
		public SliderEvent onValueChanged = new SliderEvent();
		public float value {
			get { return _value; }
			set {
				// The range is fixed at 0 to 1 in this stub; Unity clamps to the slider's minValue
				// and maxValue.
				var v = Mathf.Clamp01(value);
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
		public ScrollRectEvent onValueChanged = new ScrollRectEvent();
		public Vector2 normalizedPosition {
			get { return _normalizedPosition; }
			set { if (value == _normalizedPosition) return; _normalizedPosition = value; onValueChanged.Invoke(value); }
		}
		public float horizontalNormalizedPosition {
			get { return _normalizedPosition.x; }
			set { normalizedPosition = new Vector2(value, _normalizedPosition.y); }
		}
	}

	[RequireComponent(typeof(RectTransform))]
	public class LayoutGroup : UIBehaviour { }
	public class HorizontalLayoutGroup : LayoutGroup { }
}

namespace TMPro {
	using UnityEngine;
	using UnityEngine.UI;

	public class TMP_Text : MaskableGraphic {
		public string text = "";
	}
	public class TextMeshProUGUI : TMP_Text { }

	public class TMP_InputField : UIBehaviour {
		public string text = "";
	}

	public class TMP_Dropdown : UIBehaviour { }
}
