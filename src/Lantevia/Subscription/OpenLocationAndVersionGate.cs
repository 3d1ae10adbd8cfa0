/*
 * Requests the version and location from the subscription server and branches on the reply. On
 * success it stores the location on the profile manager and the version in the version variable
 * that IsVersionCorrect compares. On failure it keeps the server's error text in errorMessage.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Subscription;
using Subscription.Internal;

namespace Lantevia.Subscription
{
    [ActionCategory("Lantevia - Subscription")]
    public class OpenLocationAndVersionGate : FsmStateAction
    {
        public FsmEvent isSuccess;
        public FsmEvent isFailed;
        public FsmString errorMessage;
		public FsmFloat version;

        public override void OnEnter()
        {
            // Finish is not called here or in either callback, so leaving the state depends on the
            // event that is sent.
            SubscriptionClientAPI.GetVersionAndLocation(OnGetVersionAndLocationSuccess, OnErrorCallback);
        }

        private void OnGetVersionAndLocationSuccess(global::Subscription.ClientModels.GetVersionAndLocationResult result)
        {
            SingletonMonoBehaviour<SubscriptionProfileManager>.instance.Location = result.location;
            version.Value = result.version;

			if (isSuccess != null) {
				Fsm.Event(isSuccess);
			}
        }

        private void OnErrorCallback(SubscriptionError error)
        {
            errorMessage.Value = error.ErrorMessage;

			if (isFailed != null) {
				Fsm.Event(isFailed);
			}
		}
    }

}
