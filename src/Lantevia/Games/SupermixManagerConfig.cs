/*
 * Holds the supermix tuning that SupermixManager.Initialize copies: the counter maximum, the
 * per-second normal rate, the supermix duration in seconds and the scoring of invalid matches.
 */
using UnityEngine;

namespace Lantevia.Games
{
    [CreateAssetMenu(menuName = "Config/ChainMethods/SupermixConfig")]
    public class SupermixManagerConfig : ScriptableObject
    {
        [SerializeField]
        private float _maxCounter;
        [SerializeField]
        private float _normalRate;
        [SerializeField]
        private float _supermixDuration;
        [SerializeField]
        private float _pointsOnInvalidMatch;
        /// <summary>
        /// When true, an invalid match adds counter × _pointsOnInvalidMatch − counter instead of
        /// the flat points.
        /// </summary>
        [SerializeField]
        private bool _multOnInvalidMatch;

        public float MaxCounter => _maxCounter;
        public float NormalRate => _normalRate;
        public float SupermixDuration => _supermixDuration;
        public float PointsOnInvalidMatch => _pointsOnInvalidMatch;
        public bool MultOnInvalidMatch => _multOnInvalidMatch;
    }
}
