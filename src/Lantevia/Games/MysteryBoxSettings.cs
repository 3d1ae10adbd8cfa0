/*
 * Tuning asset for mystery boxes: the number of games per box and the remaining-time threshold for
 * queueing one.
 */
using UnityEngine;

namespace Lantevia.Games
{
    [CreateAssetMenu(menuName = "Config/Mystery Box Settings")]
    public class MysteryBoxSettings : ScriptableObject
    {
        public int completeGameCountPerBox;
        public float remainingTimeForBoxQueue;
    }
}
