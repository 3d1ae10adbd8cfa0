/*
 * Sends isTrueEvent when the configured subscription flow is TRIAL_PERIOD and isFalseEvent for any
 * other flow. It reads settings only and never calls Finish.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Subscription;

namespace Lantevia.Subscription
{
	[ActionCategory("Lantevia - Subscription")]
	public class IsTrialBased : FsmStateAction
	{
		public FsmEvent isTrueEvent;
		public FsmEvent isFalseEvent;

		public override void OnEnter()
		{
			if (SubscriptionSettings.Instance.SubscriptionFlow == SubscriptionFlow.TRIAL_PERIOD)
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
		}
	}

}
