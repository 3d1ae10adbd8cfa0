/*
 * Builds one PageDot per page under a layout group and keeps one dot focused to match a normalized
 * scroll position. Each newly entered page is reported through onPageEntered. The first page is
 * focused only at the end of the first frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;
using Lantevia.Games;

namespace Lantevia.Games
{

	public class PageDotHandler : MonoBehaviour 
	{
		[SerializeField]
		private UnityEvents.I onPageEntered;

		[SerializeField]
		private LayoutGroup layoutGroup;

		[SerializeField]
		private PageDot pageDotPrefab;

		[SerializeField]
		private int pages;

		private PageDot[] pageDots;

		private struct PageInfo
		{
			public int currentPage;
			public int nearestPage;
			public int maxPage;
			public float pageSize;

			public PageInfo(int maxPage, float pageSize)
			{
				this.currentPage = 0;
				this.nearestPage = 0;
				this.maxPage = maxPage;
				this.pageSize = pageSize;
			}
		}
		private PageInfo pageInfo;


		private void Start()
		{
			pageDots = new PageDot[pages];

			for (int i = 0;i < pages; ++i)
			{
				pageDots[i] = Instantiate(pageDotPrefab, layoutGroup.transform);
			}
			// Pages are evenly spaced over a scroll range of 0 to 1, so with 5 pages pageSize is
			// 0.25 and maxPage is 4.
			pageInfo = new PageInfo(pages-1, 1f/(float)(pages-1));

			StartCoroutine(CoStart());
		}

		private IEnumerator CoStart()
		{
			yield return new WaitForEndOfFrame();
			Init();
		}

		private void Init()
		{
			pageDots[pageInfo.currentPage].EnterFocus();

			if (onPageEntered != null)
				onPageEntered.Invoke(pageInfo.currentPage);
		}

		public void UpdatePage(float scrollValue)
		{
			// Rounds to the nearest page: a scroll of 0.6 with pageSize 0.25 gives 2.4, so page 2.
			pageInfo.nearestPage = Mathf.RoundToInt(scrollValue / pageInfo.pageSize);

			// Scrolling within the same page changes no focus and raises no event.
			if (pageInfo.currentPage == pageInfo.nearestPage)
				return;

			pageDots[pageInfo.currentPage].ExitFocus();
			pageDots[pageInfo.nearestPage].EnterFocus();

			pageInfo.currentPage = pageInfo.nearestPage;

			if (onPageEntered != null)
				onPageEntered.Invoke(pageInfo.currentPage);
		}
	}
}
