/*
 * Serializable parameterless UnityEvent that RelicManager raises when the relic meter fills.
 */
using UnityEngine;
using UnityEngine.Events;
using XScripts.Events;

namespace Lantevia.Games {
    [System.Serializable]
    public class OnMeterComplete : UnityEvent
    {}
}
