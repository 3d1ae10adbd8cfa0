/*
 * Submits the entered promo code to the server and branches on the outcome. Success sends
 * isSuccess; failure stores the error text in errorMessage and then sends isFailed.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Subscription;

namespace Lantevia.Subscription
{
    [ActionCategory("Lantevia - Subscription")]
    public class OpenPromoCodeGate : FsmStateAction
    {
        public FsmEvent isSuccess;
        public FsmEvent isFailed;
        public FsmString promoCode;
        public FsmString errorMessage;

        public override void OnEnter()
        {
            // Neither OnEnter nor the callbacks call Finish, so the state leaves only through an
            // event, and it stays active if that event is unassigned.
            SubscriptionClientAPI.ClaimPromoCode(promoCode.Value, OnGetPromoCodeSuccess, OnErrorCallback, string.Empty);
        }

        void OnGetPromoCodeSuccess(global::Subscription.ClientModels.ClaimPromoCodeResult result)
        {
            Debug.Log("GetPromoCodeSuccess");

			if (isSuccess != null) {
            	Fsm.Event(isSuccess);
			}
        }

        void OnErrorCallback(SubscriptionError error)
        {
            Debug.Log("GetPromoCodeFailed");
            Debug.Log(error.ErrorMessage);
            // errorMessage is written before the event fires, so the next state can already read
            // it.
            errorMessage.Value = error.ErrorMessage;

			if (isFailed != null) {
            	Fsm.Event(isFailed);
			}
        }
    }
}
