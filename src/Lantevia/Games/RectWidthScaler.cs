/*
 * Gives the target the reference rect's height and a width derived from a reference aspect ratio.
 * The size is recomputed when this object's rect changes, and when the component is reset in the
 * editor.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Lantevia.Games
{
    public class RectWidthScaler : MonoBehaviour
    {
        [SerializeField]
        private RectTransform _referenceRect;

        [SerializeField]
        private RectTransform _target;

        [SerializeField]
        private Vector2 _referenceAspectRatio = defaultAspectRatio;

        public void Initialize()
        {
            // Does nothing while disabled or when either rect is unassigned.
            if (!enabled)
            {
                return;
            }

            if (_referenceRect == null)
            {
                return;
            }

            if (_target == null)
            {
                return;
            }
            
            // Width is the height scaled by x over y, so with the default 680:1920 and a height of
            // 960 the width is 340.
            float newWidth = (_referenceAspectRatio.x * _referenceRect.rect.height) / _referenceAspectRatio.y;

            _target.sizeDelta = new Vector2(newWidth, _referenceRect.rect.height);
        }
        
        #region Event Functions
        
        private void Reset()
        {
            // Reset restores the default ratio before the size is recomputed.
            _referenceAspectRatio = defaultAspectRatio;
            Initialize();
        }

        private void OnRectTransformDimensionsChange()
        {
            Initialize();
        }
        
        private void OnEnable()
        {
            
        }
        #endregion


        #region Variables
        private static readonly Vector2 defaultAspectRatio = new Vector2(680, 1920);
        private static readonly WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();
        #endregion
    }
}
