/*
 * Asks the profile manager to load its profile, then finishes as soon as LoadProfile returns,
 * without reporting any outcome.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Subscription.Internal;

namespace Lantevia.Subscription
{
    [ActionCategory("Lantevia - Subscription")]
    public class DownloadSaveData : FsmStateAction
    {
        public override void OnEnter()
        {
			SingletonMonoBehaviour<SubscriptionProfileManager>.instance.LoadProfile();
			Finish();
        }
    }

}
