/*
 * Opens the APK address taken from SubscriptionSettings with Application.OpenURL and finishes
 * immediately.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Subscription;

namespace Lantevia.Subscription
{
    [ActionCategory("Lantevia - Subscription")]
    public class OpenApkUrl : FsmStateAction
    {
        public override void OnEnter()
        {
            Application.OpenURL(SubscriptionSettings.Instance.GetAPKUrl());
			Finish();
        }
    }

}
