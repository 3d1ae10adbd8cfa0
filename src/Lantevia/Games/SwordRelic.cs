/*
 * Shape-clearing relic whose meter capacity comes from the sword entry in the relic settings.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Lantevia.Games {
    public class SwordRelic : ShapeClearRelic
    {
        public override int GetFullMeterCount()
        {
            return manager._relicSettings.swordFullMeterCount;
        }
    }
}
