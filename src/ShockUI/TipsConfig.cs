/*
 * Asset that holds weighted tips; Fetch picks one through WeightedRandomizer using each tip's
 * Weight.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ShockUI
{
    [System.Serializable]
    [CreateAssetMenu(menuName = "ShockUI/TipsConfig")]
    public class TipsConfig : ScriptableObject
    {
        public List<TipsElement> tips;

        public TipsElement Fetch()
        {
            // Keyed by element reference, so the same element listed twice makes Add throw, while
            // separate elements with equal text are accepted.
            Dictionary<TipsElement, int> weightPair = new Dictionary<TipsElement, int>();

            for (int i = 0; i < tips.Count; i++)
            {
                weightPair.Add(tips[i], tips[i].Weight);
            }

            var finalItem = WeightedRandomizer.From<TipsElement>(weightPair);

            return finalItem.TakeOne();
        }

    }
}
