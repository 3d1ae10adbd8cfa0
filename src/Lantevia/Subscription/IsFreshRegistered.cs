/*
 * Sends isTrueEvent when the profile manager's IsFreshRegistered flag is set and isFalseEvent
 * otherwise; OpenVerifyGate sets that flag after a successful number check. Unassigned events are
 * skipped, and Finish is never called here.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Subscription.Internal;

namespace Lantevia.Subscription
{
    [ActionCategory("Lantevia - Subscription")]
    public class IsFreshRegistered : FsmStateAction
    {
        public FsmEvent isTrueEvent;
        public FsmEvent isFalseEvent;
        public override void OnEnter()
        {
            if (SingletonMonoBehaviour<SubscriptionProfileManager>.instance.IsFreshRegistered)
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
