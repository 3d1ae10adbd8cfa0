/*
 * Each frame, scales the target between minScale and maxScale according to how close it sits
 * horizontally to the anchor.
 */
using UnityEngine;

namespace Lantevia.Games
{
	public class RectTransformDistanceScaler : MonoBehaviour 
	{
		[SerializeField]
		private RectTransform target;

		[SerializeField]
		private RectTransform focus;

		[SerializeField]
		private RectTransform anchor;

		[SerializeField]
		private Data.FloatReference minScale;

		[SerializeField]
		private Data.FloatReference maxScale;

		private float pageWidth;
		private float newScale;

		private void Start()
		{
			pageWidth = focus.rect.width/ 100;
		}

		private void Update()
		{
			// pageWidth is the focus width over 100. At that distance or beyond the factor is 0 or
			// negative, and Mathf.Lerp clamps it to minScale.
			newScale = 1 - Mathf.Abs(anchor.position.x - target.position.x)/pageWidth;
			newScale = Mathf.Lerp(minScale, maxScale, newScale);
			target.localScale = new Vector3(newScale, newScale, 1f);
		}
		
	}

}
