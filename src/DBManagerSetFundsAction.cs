/*
 * Grants a random reward in the currency named by currencyName: on state entry it rolls an amount,
 * adds it to the balance stored through DBManager, writes a display string for the UI, then
 * finishes.
 */
using UnityEngine;
using SIS;

[HutongGames.PlayMaker.ActionCategory("Lantevia")]
public class DBManagerSetFundsAction : HutongGames.PlayMaker.FsmStateAction
{
    [HutongGames.PlayMaker.RequiredField]
    public HutongGames.PlayMaker.FsmString currencyName;

    [HutongGames.PlayMaker.RequiredField]
    public HutongGames.PlayMaker.FsmInt minRewards;

    [HutongGames.PlayMaker.RequiredField]
    public HutongGames.PlayMaker.FsmInt maxRewards;

    [HutongGames.PlayMaker.RequiredField]
    public HutongGames.PlayMaker.FsmString coinRewardMessage;

    public override void OnEnter()
    {
        // Integer Random.Range excludes its upper bound, so the +1 makes maxRewards reachable;
        // with 5 and 10 the roll is 5 to 10.
        var coins = Random.Range(minRewards.Value, maxRewards.Value + 1);
        DBManager.SetFunds(currencyName.Value, DBManager.GetFunds(currencyName.Value) + coins);
        coinRewardMessage.Value = string.Format("{0}   <sprite=0>", coins);
        Finish();
    }
}
