/*
 * Asks the server whether a mystery box yields a real-world or an in-game reward and routes to
 * isRealWorldEvent or isInGameEvent.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Subscription;

namespace Lantevia.Subscription
{
    [ActionCategory("Lantevia - Subscription")]
    public class OpenMysteryBoxGate : FsmStateAction
    {
        public FsmEvent isRealWorldEvent;
        public FsmEvent isInGameEvent;
        public FsmBool forceRealWorld = false;

        public override void OnEnter()
        {
            SubscriptionClientAPI.GetRealWorldReward(OnGetRealWorldSuccess, OnGetRealWorldFailed);
        }

        void OnGetRealWorldSuccess(global::Subscription.ClientModels.GetRealWorldRewardResult result)
        {
            // forceRealWorld overrides the server: the request is still made, but once it succeeds
            // its status is ignored.
            if (forceRealWorld.Value)
            {
                if (isRealWorldEvent != null)
                {
                    Fsm.Event(isRealWorldEvent);
                }
            }
            else
            {
                // Any status other than REALWORLD counts as in-game.
                if (result.Status == global::Subscription.ClientModels.GetRealWorldRewardResult.StatusCode.REALWORLD)
                {
                    if (isRealWorldEvent != null)
                    {
                        Fsm.Event(isRealWorldEvent);
                    }
                }
                else
                {
                    if (isInGameEvent != null)
                    {
                        Fsm.Event(isInGameEvent);
                    }
                }
            }
        }

        /// <summary>
        /// A failed request also falls back to the in-game event, even when forceRealWorld is set,
        /// and the error itself is discarded.
        /// </summary>
        void OnGetRealWorldFailed(SubscriptionError error)
        {
            if (isInGameEvent != null)
            {
                Fsm.Event(isInGameEvent);
            }
        }
    }
}
