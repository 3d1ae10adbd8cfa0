/*
 * Treats a trial as ongoing when the profile status is TRIAL_ONGOING or TRIAL_STARTED, so a trial
 * that has just begun also counts here, while IsTrialStarted matches only TRIAL_STARTED. Any other
 * status sends isFalseEvent, and the action then finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Subscription.Internal;

namespace Lantevia.Subscription
{
	[ActionCategory("Lantevia - Subscription")]
	public class IsTrialOnGoing : FsmStateAction
	{
		public FsmEvent isTrueEvent;
		public FsmEvent isFalseEvent;

		public override void OnEnter()
		{
			if (SingletonMonoBehaviour<SubscriptionProfileManager>.instance.profile.StatusCode == global::Subscription.ClientModels.GetSubscriptionStatusResult.StatusCode.TRIAL_ONGOING ||
				SingletonMonoBehaviour<SubscriptionProfileManager>.instance.profile.StatusCode == global::Subscription.ClientModels.GetSubscriptionStatusResult.StatusCode.TRIAL_STARTED)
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
