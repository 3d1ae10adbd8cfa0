/*
 * Routes the state by whether the profile's daily reward is above zero; a zero or negative value
 * takes the false event.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Subscription.Internal;

namespace Lantevia.Subscription
{
	[ActionCategory("Lantevia Subscription")]
	public class HasDailyReward : FsmStateAction
	{
		public FsmEvent isTrueEvent;
		public FsmEvent isFalseEvent;
		public FsmBool isForce = false;

		public override void OnEnter()
		{
			// With isForce set, the true event fires whatever the reward is, and the method
			// returns before reaching Finish.
			if (isForce.Value) {
				if (isTrueEvent != null) {
					Fsm.Event(isTrueEvent);
				}
				return;
			} else {
				if (SingletonMonoBehaviour<SubscriptionProfileManager>.instance.profile.DailyReward > 0) {
					if (isTrueEvent != null) {
						Fsm.Event(isTrueEvent);
					}
				} else {
					if (isFalseEvent != null) {
						Fsm.Event(isFalseEvent);
					}
				} 
			}
			Finish();
		}
	}
}
