/*
 * Drives a relic's dissolve and white-edge material values through two property controllers and
 * relays an animation-end callback to a serialized UnityEvent. Init sets both values instantly,
 * defaulting to dissolve 0 and white 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using XScripts.Events;

namespace Lantevia.Games {
    public class RelicAnimationControl : MonoBehaviour
    {
        [SerializeField] private UnityEvent onAnimationEnd;
        [SerializeField] private FloatMaterialPropertyController dissolvePropertyController;
        [SerializeField] private FloatMaterialPropertyController edgePropertyController;

        public void Init()
        {
            Init(0f, 1f);
        }

        public void Init(float dissolve, float white)
        {
            StartCoroutine(CoInit(dissolve, white));
        }

        IEnumerator CoInit(float dissolve, float white)
        {
            // The values are applied one frame after Init is called, with a zero duration so they
            // snap into place rather than animate.
            yield return null;
            Dissolve(dissolve, 0f);
            White(white, 0f);
        }

        public void OnAnimationEnd()
        {
            // Null-checked because the serialized event may be unassigned.
            if (onAnimationEnd != null)
                onAnimationEnd.Invoke();
        }

        public void Dissolve(float value, float duration)
        {
            // Value and duration are handed to the controller as given; Dissolve and White differ
            // only in which controller they target.
            dissolvePropertyController.ModifyValue(value, duration);
        }

        public void White(float value, float duration)
        {
            edgePropertyController.ModifyValue(value, duration);
        }
    }

}
