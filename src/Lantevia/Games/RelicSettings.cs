/*
 * Designer-editable asset, created through the Config/Relic Settings menu, holding per-relic
 * tuning; each FullMeterCount field sets how many charges fill the meter for that relic, and
 * shieldAdditionalTime is the seconds the shield adds to the game timer.
 */
using UnityEngine;

namespace Lantevia.Games {
    [CreateAssetMenu(menuName = "Config/Relic Settings")]
    public class RelicSettings : ScriptableObject
    {
        [Header("Arnis Settings")]
        public int arnisMarbleConvertPercentage;
        public int arnisFullMeterCount;
        [Header("Axe Settings")]
        public int axeFullMeterCount;
        [Header("Bow & Arrow Settings")]
        public int bowMarbleConvertPercentage;
        public int bowFullMeterCount;
        [Header("Shield Settings")]
        public int shieldAdditionalTime;
        public int shieldFullMeterCount;
        [Header("Sword Settings")]
        public int swordFullMeterCount;
    }
}
