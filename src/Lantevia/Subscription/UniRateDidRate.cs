/*
 * Marks the player as having rated by storing the "AlreadyRated" PlayerPrefs key, which
 * UniRateCanRate checks for, then finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace Lantevia.Subscription
{
    [ActionCategory("Lantevia - Subscription")]
    public class UniRateDidRate : FsmStateAction
    {
        public override void OnEnter()
        {
            PlayerPrefs.SetInt("AlreadyRated", 1);
			Finish();
        }
    }
}
