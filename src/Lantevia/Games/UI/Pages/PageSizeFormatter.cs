using UnityEngine;

namespace Lantevia.Games.UI.Pages {
	/// <summary>
	/// Page size share of the holder's width (WidthScale) and share of the rest added as Spacing.
	/// </summary>
	[CreateAssetMenu(menuName = "Config/Page Size Formatter")]
	public class PageSizeFormatter : ScriptableObject {
		[SerializeField] private float _widthScale = 1f;
		[SerializeField] private float _spacing;

		public float WidthScale { get { return _widthScale; } }
		public float Spacing { get { return _spacing; } }
	}
}
