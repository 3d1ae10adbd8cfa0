/*
 * Asset holding a relic's linked marble type name and its full-meter score value.
 */
using UnityEngine;

namespace Lantevia.Games {
    public class RelicBase : ScriptableObject
    {
        public string relatedMarbleType;
        public int fullMeterScoreValue;
    }
}
