/*
 * When a 2D collider enters this trigger, adds its CoinDetails value to the coin handler's count
 * and pulses the coin display.
 */
using UnityEngine;


namespace Lantevia.Games
{
    public class CoinParticleTrigger : MonoBehaviour
    {
        public CoinHandler _coinHandler;
        public CoinPulser pulser;


        private void OnTriggerEnter2D(Collider2D other)
        {
            CoinDetails details = other.GetComponent<CoinDetails>();
            _coinHandler.AddToCount(details.coinValue);
            pulser.PulseCoin();
        }
    }
}
