/*
 * Fetches the subscription status from the server and imports the reply into the profile manager.
 * When the profile is already marked as synced, the request also carries the exported save data.
 * Errors split into a multiple-login case and a general failure that records the server's message.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Subscription;
using Subscription.Internal;

namespace Lantevia.Subscription
{
	[ActionCategory("Lantevia - Subscription")]
	public class OpenSubCheckGate : FsmStateAction
	{
		public FsmEvent isSuccessEvent;
		public FsmEvent isFailedEvent;
		public FsmEvent isMultipleLoginEvent;
		public FsmString errorMessage;

		public override void OnEnter()
		{
			// saveData stays null when the profile is not synced, so nothing is exported in that
			// case.
			string saveData = null;
            if (SingletonMonoBehaviour<SubscriptionProfileManager>.instance.profile.IsDataSynced)
			{
				saveData = SingletonMonoBehaviour<SubscriptionProfileManager>.instance.ExportSaveData();
			}

			SubscriptionClientAPI.GetSubscriptionStatus(saveData, OnGetSubscriptionStatusSuccess, OnErrorCallback);
			// Finish runs straight after the request call rather than from a callback.
			Finish();
		}

		void OnGetSubscriptionStatusSuccess(global::Subscription.ClientModels.GetSubscriptionStatusResult result)
		{
			SingletonMonoBehaviour<SubscriptionProfileManager>.instance.Import(result);

			if (isSuccessEvent != null)
			{
				Fsm.Event(isSuccessEvent);
			}
		}

		void OnErrorCallback(SubscriptionError error)
		{
			// The multiple-login branch leaves errorMessage unchanged, so it still holds whatever
			// an earlier failure wrote.
			if (error.Code == SubscriptionResultCode.Instance.GetByCode("Multiple login"))
			{
				if (isMultipleLoginEvent != null)
				{
					Fsm.Event(isMultipleLoginEvent);
				}
			}
			else
			{
				errorMessage.Value = error.ErrorMessage;
				if (isFailedEvent != null)
				{
					Fsm.Event(isFailedEvent);
				}
			}
		}
	}
}
