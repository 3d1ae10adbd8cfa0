/*
 * Measures the holder's world-space width and turns it into a page distance: the WidthScale share
 * of the width plus a Spacing fraction of the remaining width.
 */
using UnityEngine;

namespace Lantevia.Games.UI.Pages
{
    /// <summary>
    /// Use together with ScrollSnap to adhere to page size calculations
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class PageSizeHolder : MonoBehaviour
    {
        #region Components
        [SerializeField] private PageSizeFormatter pageSizeFormatter;
        private RectTransform rectTransform;
        #endregion

        #region Variables to Watch
        /// <summary>
        /// Stays 1 until the first measurement in Start.
        /// </summary>
        [SerializeField] private float pageDistance = 1;
        #endregion

        #region Accessors
        public float PageDistance { get { return pageDistance; } }
        #endregion

        #region Unity Methods

        private void Awake()
        {
            // Cached in Awake so the Start measurement can read it.
            rectTransform = GetComponent<RectTransform>();
        }

        private void Start()
        {
            CalculatePageDistanceByCameraSpace();
        }
        #endregion

        /// <summary>
        /// Calculate the distance that equates to a page size based on camera space
        /// </summary>
        public void CalculatePageDistanceByCameraSpace()
        {
            Vector3[] corners = new Vector3[4];
            rectTransform.GetWorldCorners(corners);
            // Corner 0 is bottom-left and corner 3 bottom-right.
            float widthDistance = Mathf.Abs(corners[0].x - Mathf.Abs(corners[3].x));

            float differenceByWidthScale = widthDistance * pageSizeFormatter.WidthScale;
            // E.g. width 6, WidthScale 0.8 and Spacing 0.5 give 4.8 + 1.2 × 0.5 = 5.4.
            pageDistance = (differenceByWidthScale) + (widthDistance - differenceByWidthScale) * pageSizeFormatter.Spacing;
        }
    }
}
