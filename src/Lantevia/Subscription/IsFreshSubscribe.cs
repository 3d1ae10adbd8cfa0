/*
 * Branches on the profile's IsFreshSubscription flag, sending isTrueEvent or isFalseEvent, then
 * finishes. An event left unassigned is skipped, so the state simply finishes with no transition
 * for that outcome.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Subscription.Internal;
using Subscription;

namespace Lantevia.Subscription
{
    [ActionCategory("Lantevia - Subscription")]
    public class IsFreshSubscribe : FsmStateAction
    {
        public FsmEvent isTrueEvent;
        public FsmEvent isFalseEvent;
        public override void OnEnter()
        {
            if (SingletonMonoBehaviour<SubscriptionProfileManager>.instance.profile.IsFreshSubscription)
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
            Finish();
        }
    }

}
