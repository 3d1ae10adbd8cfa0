/*
 * Sends isTrueEvent when the configured APK type is WOOT and isFalseEvent for any other type, then
 * finishes. UniRateCanRate reads the same setting but requires GENERAL.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Subscription;

namespace Lantevia.Subscription
{
	[ActionCategory("Lantevia - Subscription")]
	public class IsWoot : FsmStateAction
	{
		public FsmEvent isTrueEvent;
		public FsmEvent isFalseEvent;

		public override void OnEnter()
		{
			if (SubscriptionSettings.Instance.APK == SubscriptionAPKType.WOOT)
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
