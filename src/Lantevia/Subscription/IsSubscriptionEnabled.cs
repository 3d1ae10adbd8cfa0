/*
 * Branches on the global SubscriptionSettings IsEnabled switch rather than on the player profile.
 * Finish is not called, so when the matching event is unassigned the state stays active.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Subscription;

namespace Lantevia.Subscription
{
    [ActionCategory("Lantevia - Subscription")]
    public class IsSubscriptionEnabled : FsmStateAction
    {
        public FsmEvent isTrueEvent;
        public FsmEvent isFalseEvent;
        public override void OnEnter()
        {
			if (SubscriptionSettings.Instance.IsEnabled)
			{
                if (isTrueEvent != null)
                {
                    Fsm.Event(isTrueEvent);
                }
            }
            else
            {
                if (isFalseEvent != null)
                {
                    Fsm.Event(isFalseEvent);
                }
            }
        }
    }

}
