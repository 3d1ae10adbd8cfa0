/*
 * Shape-clearing relic whose meter capacity comes from the axe entry in the relic settings.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Lantevia.Games {
    public class AxeRelic : ShapeClearRelic
    {
        public override int GetFullMeterCount()
        {
            return manager._relicSettings.axeFullMeterCount;
        }
    }
}
