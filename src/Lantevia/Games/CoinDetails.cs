/*
 * Carries the value that CoinParticleTrigger adds to the coin count when this object hits it.
 */
using UnityEngine;


namespace Lantevia.Games
{
    public class CoinDetails : MonoBehaviour
    {
        public int coinValue;


    }
}
