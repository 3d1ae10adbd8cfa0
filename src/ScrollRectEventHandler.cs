/*
 * Each frame, passes the scroll rect's horizontal normalized position to OnScroll when both are
 * set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEvents;

public class ScrollRectEventHandler : MonoBehaviour
{
	[SerializeField] private ScrollRect _scrollRect;

	public F OnScroll;
	
	private void Update()
	{
		if(_scrollRect != null && OnScroll != null)
			OnScroll.Invoke(_scrollRect.horizontalNormalizedPosition);
	}
}
