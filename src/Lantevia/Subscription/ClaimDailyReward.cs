/*
 * Adds the profile's pending daily reward to the "gems" funds balance, then sets the reward to
 * zero so that running the action again adds nothing.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Subscription.Internal;

namespace Lantevia.Subscription
{
    [ActionCategory("Lantevia - Subscription")]
    public class ClaimDailyReward : FsmStateAction
    {
        public override void OnEnter()
        {
			int currentGems = SIS.DBManager.GetFunds("gems") + SingletonMonoBehaviour<SubscriptionProfileManager>.instance.profile.DailyReward;
			SIS.DBManager.SetFunds("gems", currentGems);
			// The sum is read before this reset; reversing the two steps would add zero gems.
			SingletonMonoBehaviour<SubscriptionProfileManager>.instance.profile.DailyReward = 0;
			Finish();
        }
    }
}
