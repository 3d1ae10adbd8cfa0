/*
 * Allows a rate prompt only when all three conditions hold: the profile's IsShowRateUs flag is
 * set, the "AlreadyRated" PlayerPrefs key is absent, and the APK type is GENERAL. Otherwise
 * isFalseEvent fires. UniRateDidRate writes that key.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Subscription.Internal;
using Subscription;

namespace Lantevia.Subscription
{
    [ActionCategory("Lantevia - Subscription")]
    public class UniRateCanRate : FsmStateAction
    {
        public FsmEvent isTrueEvent;
        public FsmEvent isFalseEvent;

        public override void OnEnter()
        {
            if (SingletonMonoBehaviour<SubscriptionProfileManager>.instance.profile.IsShowRateUs &&
                !PlayerPrefs.HasKey("AlreadyRated") && SubscriptionSettings.Instance.APK == SubscriptionAPKType.GENERAL)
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
