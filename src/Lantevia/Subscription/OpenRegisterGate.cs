/*
 * Requests a verification code for the entered mobile number and branches on success or failure.
 * OpenVerifyGate later checks the code the player types in.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Subscription;
using Subscription.Internal;

namespace Lantevia.Subscription
{
    [ActionCategory("Lantevia - Subscription")]
    public class OpenRegisterGate : FsmStateAction
    {
        public FsmEvent isSuccess;
        public FsmEvent isFailed;
        public FsmString mobileNumber;
        public FsmString errorMessage;

        public override void OnEnter()
        {
            SubscriptionClientAPI.GetVerificationCode(false, mobileNumber.Value, OnGetVerificationCodeSuccess, OnErrorCallback);
        }

        void OnGetVerificationCodeSuccess(global::Subscription.ClientModels.GetVerificationCodeResult result)
        {
            // The number is cached on the profile manager only after the request succeeds, so a
            // failed attempt leaves any earlier cached number in place.
            SingletonMonoBehaviour<SubscriptionProfileManager>.instance.CachedMobileNumber = mobileNumber.Value;
			if (isSuccess != null) {
				Fsm.Event(isSuccess);
			}
        }

        void OnErrorCallback(SubscriptionError error)
        {
            // errorMessage is set before isFailed fires so that the following state can read it.
            errorMessage.Value = error.ErrorMessage;

			if (isFailed != null) {
				Fsm.Event(isFailed);
			}
		}
    }
}
