/*
 * When its 2D trigger touches an object tagged RelicMeter, broadcasts IncrementRelicMeter, which
 * RelicManager turns into a meter step of one over the active relic's full count.
 */
using UnityEngine;
using UnityEngine.Events;
using Lantevia.Games;

namespace Lantevia.Games {
    public class RelicChargeBehavior : MonoBehaviour
    {
        public void SendChargeToMeter()
        {
            XScripts.Events.XMessaging.BroadcastGlobalEvent("IncrementRelicMeter");
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.tag == "RelicMeter")
            {
                SendChargeToMeter();
            }
        }
    }
}
