/*
 * Serializable UnityEvent carrying the fraction RelicManager adds to the meter per charge.
 */
using UnityEngine;
using UnityEngine.Events;
using XScripts.Events;

namespace Lantevia.Games {
    [System.Serializable]
    public class OnMeterValueUpdated : UnityEvent<float>
    {}
}
