/*
 * Sends isTrueEvent only when the profile status code equals ACTIVE_PROMO and isFalseEvent for
 * every other code, then finishes. The check reads the stored profile and makes no request.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Subscription.Internal;

namespace Lantevia.Subscription
{
	[ActionCategory("Lantevia - Subscription")]
	public class IsPromoCodeActive : FsmStateAction
	{
		public FsmEvent isTrueEvent;
		public FsmEvent isFalseEvent;

		public override void OnEnter()
		{
			if (SingletonMonoBehaviour<SubscriptionProfileManager>.instance.profile.StatusCode == global::Subscription.ClientModels.GetSubscriptionStatusResult.StatusCode.ACTIVE_PROMO)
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
