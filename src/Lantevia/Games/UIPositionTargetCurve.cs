/*
 * Moves a RectTransform's world position from where it sits to the position of the target
 * RectTransform, through the base curve's Curve hook; both endpoints are captured at the end of
 * the first frame and, unless staticPositions is set, again whenever the curve starts.
 */
using UnityEngine;
using System.Collections;

namespace Lantevia.Games {
    [RequireComponent (typeof (RectTransform))]
    public class UIPositionTargetCurve : GenericCurve {
        [SerializeField]
        private RectTransform target;

        [SerializeField]
        private bool staticPositions;

        private RectTransform rectTransform;

        private Vector3 startPos;
        private Vector3 endPos;

        public RectTransform Target { get { return target; } set { target = value; } }

        private void Awake() {
            rectTransform = GetComponent<RectTransform> ();
        }

        private void Start() {
            StartCoroutine (CoStart ());
        }

        private IEnumerator CoStart() {
            yield return new WaitForEndOfFrame ();
            SetPositions ();
        }

        protected override void StartCurve() {
            // With staticPositions on, the endpoints from the first frame are reused, so later
            // moves of this object or its target are ignored.
            if (!staticPositions)
                SetPositions();
        }

        protected override void Curve(float curveValue) {
            rectTransform.position = Vector3.LerpUnclamped (startPos, endPos, curveValue);
        }

        private void SetPositions() {
            startPos = rectTransform.position;
            endPos = target.position;
        }
    }
}
