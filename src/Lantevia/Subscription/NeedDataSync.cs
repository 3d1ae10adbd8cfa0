/*
 * Sends isTrueEvent only when the manager reports HasServerSaveData and the profile's IsDataSynced
 * is false. If either condition fails, isFalseEvent fires, and the action then finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Subscription.Internal;

namespace Lantevia.Subscription
{
	[ActionCategory("Lantevia - Subscription")]
	public class NeedDataSync : FsmStateAction
	{
		public FsmEvent isTrueEvent;
		public FsmEvent isFalseEvent;

		public override void OnEnter()
		{
			if (SingletonMonoBehaviour<SubscriptionProfileManager>.instance.HasServerSaveData &&
				 !SingletonMonoBehaviour<SubscriptionProfileManager>.instance.profile.IsDataSynced)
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
