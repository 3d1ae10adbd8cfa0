/*
 * Scales a RectTransform's localScale from the scale it holds when the curve starts to the
 * serialized targetSize, through the base class's StartCurve and Curve hooks; the start scale is
 * also captured once at the end of the first frame.
 */
using System.Collections;
using UnityEngine;

namespace Lantevia.Games {
    [RequireComponent (typeof (RectTransform))]
    public class SizeCurve : GenericCurve {
        [SerializeField]
        private Vector3 targetSize;
        
        private RectTransform rectTransform;
        
        private Vector3 startSize;
        private Vector3 endSize;

        private void Awake () {
            rectTransform = GetComponent<RectTransform> ();
        }

        private void Start() {
            StartCoroutine (CoStart ());
        }

        private IEnumerator CoStart () {
            yield return new WaitForEndOfFrame ();
            SetPositions ();
        }

        protected override void StartCurve () {
            SetPositions ();
        }

        protected override void Curve (float curveValue) {
            // Unclamped, so curve values past 0..1 overshoot: from (1,1,1) toward (2,2,2), a value
            // of 1.5 gives (2.5,2.5,2.5).
            rectTransform.localScale = Vector3.LerpUnclamped (startSize, endSize, curveValue);
        }

        public void ResetScale() {
            rectTransform.localScale = startSize;
        }

        private void SetPositions () {
            startSize = new Vector3 (rectTransform.localScale.x, rectTransform.localScale.y, rectTransform.localScale.z);
            endSize = targetSize;
        }
    }
}
