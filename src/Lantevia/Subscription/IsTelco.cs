/*
 * Sends one of four events according to the carrier string stored in the profile, then finishes.
 * OpenTelcoCheckGate writes that string from the server's answer.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Subscription.Internal;

namespace Lantevia.Subscription
{
    [ActionCategory("Lantevia - Subscription")]
    public class IsTelco : FsmStateAction
    {
        public FsmEvent isSmartEvent;
        public FsmEvent isGlobeEvent;
        public FsmEvent isSunEvent;
        public FsmEvent isOthers;
        public override void OnEnter()
        {
            // The comparisons are exact and case-sensitive and run in the order "globe", "smart",
            // "sun". For example, "Globe" or a null value matches none of them and falls through
            // to isOthers.
            if (SingletonMonoBehaviour<SubscriptionProfileManager>.instance.profile.Telco == "globe")
            {
                if (isGlobeEvent != null)
                {
                    Fsm.Event(isGlobeEvent);
                }
                // Each matched branch finishes and returns on its own, so the final Finish runs
                // only in the unmatched case.
                Finish();
                return;
            }
            else if (SingletonMonoBehaviour<SubscriptionProfileManager>.instance.profile.Telco == "smart")
            {
                if (isSmartEvent != null)
                {
                    Fsm.Event(isSmartEvent);
                }
                Finish();
                return;
            }
            else if (SingletonMonoBehaviour<SubscriptionProfileManager>.instance.profile.Telco == "sun")
            {
                if (isSunEvent != null)
                {
                    Fsm.Event(isSunEvent);
                }
                Finish();
                return;
            }
            else
            {
				if (isOthers != null) {
					Fsm.Event(isOthers);
				}
            }
            Finish();
        }
    }
}
