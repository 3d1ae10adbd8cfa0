/*
 * Checks the entered verification code for the given mobile number with the server. On success it
 * saves the number to the profile and sets the manager's IsFreshRegistered flag. On failure it
 * stores the error text and sends isFailed.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Subscription;
using Subscription.Internal;

namespace Lantevia.Subscription
{
    [ActionCategory("Lantevia - Subscription")]
    public class OpenVerifyGate : FsmStateAction
    {
        public FsmEvent isSuccess;
        public FsmEvent isFailed;
        public FsmString verificationCode;
        public FsmString mobileNumber;
        public FsmString errorMessage;

        public override void OnEnter()
        {
            SubscriptionClientAPI.VerifyNumber(verificationCode.Value, mobileNumber.Value, OnVerifyNumberSuccess, OnErrorCallback);
        }

        void OnVerifyNumberSuccess(global::Subscription.ClientModels.VerifyNumberResult result)
        {
			// The profile number is written only after verification succeeds. OpenTelcoCheckGate
			// reads it from here, while OpenRegisterGate's CachedMobileNumber is a separate field.
			SingletonMonoBehaviour<SubscriptionProfileManager>.instance.profile.MobileNumber = mobileNumber.Value;
			// IsFreshRegistered reads this flag to branch on a just-completed registration.
			SingletonMonoBehaviour<SubscriptionProfileManager>.instance.IsFreshRegistered = true;

			if (isSuccess != null) {
				Fsm.Event(isSuccess);
			}
        }

        void OnErrorCallback(SubscriptionError error)
        {
            errorMessage.Value = error.ErrorMessage;

			if (isFailed != null) {
				Fsm.Event(isFailed);
			}
        }
    }

}
