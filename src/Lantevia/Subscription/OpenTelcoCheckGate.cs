/*
 * Looks up the carrier for the mobile number stored in the profile and writes the answer to
 * profile.Telco, which IsTelco later compares. On failure it stores the error text and sends
 * isFailed.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Subscription;
using Subscription.Internal;

namespace Lantevia.Subscription
{
	[ActionCategory("Lantevia - Subscription")]
	public class OpenTelcoCheckGate : FsmStateAction
	{
		public FsmEvent isSuccess;
		public FsmEvent isFailed;
		public FsmString errorMessage;

		public override void OnEnter()
		{
			// The number comes from the profile, which OpenVerifyGate fills after a successful
			// check, so this gate depends on verification having run first.
			SubscriptionClientAPI.GetTelco(SingletonMonoBehaviour<SubscriptionProfileManager>.instance.profile.MobileNumber, 
										   OnGetTelcoSuccess,
										   OnErrorCallback);
		}

		void OnGetTelcoSuccess(global::Subscription.ClientModels.GetTelcoResult result)
		{
			SingletonMonoBehaviour<SubscriptionProfileManager>.instance.profile.Telco = result.Telco;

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
