/*
 * Matches only the TRIAL_STARTED status code. A TRIAL_ONGOING profile takes isFalseEvent here,
 * even though IsTrialOnGoing counts both codes as a running trial. The state finishes after either
 * event.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Subscription.Internal;

namespace Lantevia.Subscription
{
	[ActionCategory("Lantevia - Subscription")]
	public class IsTrialStarted : FsmStateAction
	{
		public FsmEvent isTrueEvent;
		public FsmEvent isFalseEvent;

		public override void OnEnter()
		{
			if (SingletonMonoBehaviour<SubscriptionProfileManager>.instance.profile.StatusCode == global::Subscription.ClientModels.GetSubscriptionStatusResult.StatusCode.TRIAL_STARTED)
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
