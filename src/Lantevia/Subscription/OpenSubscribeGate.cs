/*
 * Sends a subscribe request to the server. Success sends isSuccess; failure writes the error text
 * to errorMessage and sends isFailed. Finish is never called, so the state leaves only through one
 * of these events.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Subscription;

namespace Lantevia.Subscription
{
	[ActionCategory("Lantevia - Subscription")]
	public class OpenSubscribeGate : FsmStateAction
	{
		public FsmEvent isSuccess;
		public FsmEvent isFailed;
		public FsmString errorMessage;

		public override void OnEnter()
		{
			SubscriptionClientAPI.Subscribe(OnSubscribeSuccess, OnErrorCallback);
		}

		void OnSubscribeSuccess(global::Subscription.ClientModels.SubscribeResult result)
		{
			Debug.Log("Subscribe-Success");

			if (isSuccess != null) {
				Fsm.Event(isSuccess);
			}
		}

		void OnErrorCallback(SubscriptionError error)
		{
			Debug.Log("Subscribe-Failed");
            errorMessage.Value = error.ErrorMessage;

			if (isFailed != null) {
				Fsm.Event(isFailed);
			}
		}
	}
}
