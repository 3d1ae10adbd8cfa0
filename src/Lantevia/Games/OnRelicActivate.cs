/*
 * Serializable parameterless UnityEvent that RelicManager raises each time the active relic is
 * used.
 */
using UnityEngine;
using UnityEngine.Events;
using XScripts.Events;

namespace Lantevia.Games {
    [System.Serializable]
    public class OnRelicActivate : UnityEvent
    {
    }
}
