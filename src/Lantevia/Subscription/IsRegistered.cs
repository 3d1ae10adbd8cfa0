/*
 * Branches on the profile's IsRegistered flag to isTrueEvent or isFalseEvent. Finish is not
 * called, so the state stays active whenever the event for that outcome is unassigned.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Subscription.Internal;

namespace Lantevia.Subscription
{
    [ActionCategory("Lantevia - Subscription")]
    public class IsRegistered : FsmStateAction
    {
        public FsmEvent isTrueEvent;
        public FsmEvent isFalseEvent;
        public override void OnEnter()
        {
			if (SingletonMonoBehaviour<SubscriptionProfileManager>.instance.profile.IsRegistered) {
				if (isTrueEvent != null) {
					Fsm.Event(isTrueEvent);
				}
			} else {
				if (isFalseEvent != null) {
					Fsm.Event(isFalseEvent);
				}
			}
        }
    }
}
