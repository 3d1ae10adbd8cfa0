/*
 * Switches a page indicator dot between two preset looks. Focus and unfocus each set both the
 * image's override sprite and its tint from the configured status.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Lantevia.Games
{
	public class PageDot : MonoBehaviour
    {
        [System.Serializable]
        private struct PageDotStatus
        {
            public Sprite sprite;
            public Color color;
        }

        [SerializeField]
        private Image image;

        [SerializeField]
        private PageDotStatus focusedSprite;

        [SerializeField]
        private PageDotStatus unfocusedSprite;

        public void EnterFocus()
        {
            // overrideSprite is used, so the Image's base sprite stays as authored underneath.
            image.overrideSprite = focusedSprite.sprite;
            image.color = focusedSprite.color;
        }

        public void ExitFocus()
        {
            image.overrideSprite = unfocusedSprite.sprite;
            image.color = unfocusedSprite.color;
        }
    }
}
