/*
 * Sends isTrueEvent when the profile's status code is INSUFFICIENT_LOAD and isFalseEvent for any
 * other code, then finishes. The code is read from the profile as the manager currently holds it,
 * and no request is made.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Subscription.Internal;

namespace Lantevia.Subscription
{
	[ActionCategory("Lantevia - Subscription")]
	public class IsInsufficientLoad : FsmStateAction
	{
		public FsmEvent isTrueEvent;
		public FsmEvent isFalseEvent;

		public override void OnEnter()
		{
			if (SingletonMonoBehaviour<SubscriptionProfileManager>.instance.profile.StatusCode == global::Subscription.ClientModels.GetSubscriptionStatusResult.StatusCode.INSUFFICIENT_LOAD)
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
