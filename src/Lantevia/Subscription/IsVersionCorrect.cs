/*
 * Compares the version variable, which OpenLocationAndVersionGate can fill from the server,
 * against the configured ServerVersion and branches on the result.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Subscription;

namespace Lantevia.Subscription
{
	[ActionCategory("Lantevia - Subscription")]
	public class IsVersionCorrect : FsmStateAction
	{
		public FsmEvent isTrueEvent;
		public FsmEvent isFalseEvent;
		public FsmFloat version;

		public override void OnEnter()
		{
			// This is exact float equality, so 1.1 against 1.10001 counts as a mismatch and takes
			// isFalseEvent.
			if (version.Value == SubscriptionSettings.Instance.ServerVersion)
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
