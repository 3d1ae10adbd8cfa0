/*
 * Tracks which page card in a scroll has focus by mapping a normalized scroll value onto card
 * indices. Start derives the per-page step from the card count, and CalculatePage, fed either a
 * scroll position or SetPage's target, rounds to the nearest index, moves focus from the old card
 * to the new one and raises the page events. EnableDeck asks the size holder to remeasure.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Lantevia.Games.UI.Pages
{
    /// <summary>
    /// This class will control which page card will be viewable;
    /// PageDeck = Collection of PageCard inside of the scroll;
    /// </summary>
    public class PageDeck : FrameDelayableInit
    {
        #region Zone 1 - Components
        #region Internal Variables
        [SerializeField] private UnityEvents.I onPageEntered;
        [SerializeField] private UnityEvents.I subsequentPageEnter;
        [SerializeField] private ScrollSnap scrollSnap;
        #endregion
        #region Private Variables
        [SerializeField] private PageCard[] pageCards;
        [SerializeField] private PageSizeHolder pageSizeHolder;
        #endregion
        #endregion

        #region Zone 2 - Variables to Watch
        #region Internal Variables
        /// <summary>
        /// Gates subsequentPageEnter only; onPageEntered still fires on each page change.
        /// </summary>
        public bool subsequentPageEnterEnabled;
        #endregion

        #region Private Variables
        /// <summary>
        /// When false, CalculatePage leaves focus, indices and events untouched.
        /// </summary>
        [SerializeField] private bool isActive = true;
        private int currentPage = 0;
        private int nearestPage = 0;
        private float pageSize;
        #endregion
        #endregion

        #region Zone 3 - Accessors
        public bool IsActive { get { return isActive; } set { isActive = value; } }
        public PageCard[] PageCards { get { return pageCards; } }
        public bool SubsequentEnterEnabled { get { return subsequentPageEnterEnabled; } set { subsequentPageEnterEnabled = value; } }
        public int CurrentPage { get { return currentPage; } }
        public int NearestPage { get { return nearestPage; } }
        /// <summary>
        /// Normalized scroll position of the nearest page, e.g. page 2 of 5 cards gives 0.5.
        /// </summary>
        public float NearestPageRegion { get { return nearestPage * pageSize; } }
        public float PageSize { get { return pageSize; } }
        #endregion
        #region Unity Methods

        protected override void Start()
        {
            base.Start();
            // Cards sit evenly from 0 to 1, so 5 cards give a step of 0.25.
            pageSize = 1f / (pageCards.Length - 1);
        }
        #endregion

        #region Init
        protected override void Init()
        {
            if (onPageEntered != null) onPageEntered.Invoke(currentPage);
        }
        #endregion

        #region Enable-disable Method
        public void EnableDeck()
        {
            pageSizeHolder.CalculatePageDistanceByCameraSpace();
        }

        public void DisableDeck()
        {

        }
        #endregion

        #region Custom Methods
        public void SetPage(int pageIndex)
        {
            // Out-of-range indices are ignored, with no scrolling or events.
            if(pageIndex < 0 || pageIndex >= pageCards.Length)
            {
                return;
            }

            float scrollSnapValue = pageSize * (float)pageIndex;
            scrollSnap.ActivateSnap(scrollSnapValue);
            // Updates focus straight from the target value, e.g. index 3 with 5 cards gives 0.75.
            CalculatePage(scrollSnapValue);
        }

        /// <summary>
        /// This function will determine the nearest page from the scroll value and move focus to it
        /// </summary>
        public void CalculatePage(Vector2 scrollValue)
        {
            CalculatePage(scrollValue.x);
        }

        public void CalculatePage(float scrollValue)
        {
            if(!isActive)
            {
                return;
            }

            // Clamping keeps the rounded index within the card array; with step 0.25, a value of
            // 0.6 gives 2.4, rounded to page 2.
            scrollValue = Mathf.Clamp01(scrollValue);
            nearestPage = Mathf.RoundToInt(scrollValue / pageSize);
            if (currentPage == nearestPage)
                return;
            // The old card loses focus before the new one gains it, and currentPage is set before
            // the events so listeners get the new index.
            pageCards[currentPage].ExitFocus();
            pageCards[nearestPage].EnterFocus();
            currentPage = nearestPage;
            if (onPageEntered != null)
                onPageEntered.Invoke(currentPage);
            if (subsequentPageEnter != null && subsequentPageEnterEnabled)
                subsequentPageEnter.Invoke(currentPage);
        }
        #endregion
    }
}
