/*
 * One tip line and its pick weight, which defaults to 100, serialized so it can be edited inside
 * TipsConfig.
 */
using UnityEngine;

namespace ShockUI
{
    [System.Serializable]
    public class TipsElement
    {
        [SerializeField] private string tip;
        [SerializeField] private int weight = 100;

        public string Tip { get { return tip; } set { tip = value; } }
        public int Weight { get { return weight; } set { weight = value; } }
    }
}
