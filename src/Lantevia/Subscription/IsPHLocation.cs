/*
 * Reports a PH location as the inverse of the profile manager's IsNonPH flag, then finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Subscription.Internal;

namespace Lantevia.Subscription
{
    [ActionCategory("Lantevia - Subscription")]
    public class IsPHLocation : FsmStateAction
    {
        public FsmEvent isTrueEvent;
        public FsmEvent isFalseEvent;

        public override void OnEnter()
        {
            // The test is negated: IsNonPH true sends isFalseEvent and false sends isTrueEvent, so
            // the true event means the location is not flagged as non-PH.
            if (SingletonMonoBehaviour<SubscriptionProfileManager>.instance.IsNonPH)
            {
				if (isFalseEvent != null)
				{
					Fsm.Event(isFalseEvent);
				}
            }
            else
            {
				if (isTrueEvent != null)
				{
					Fsm.Event(isTrueEvent);
				}
            }
            Finish();
        }
    }

}
