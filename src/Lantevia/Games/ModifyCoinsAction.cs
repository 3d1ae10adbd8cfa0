/*
 * Adds _amount to the stored "coins" balance through DBManager; a negative amount subtracts.
 */
using SIS;
using UnityEngine;

namespace Lantevia.Games
{
    [HutongGames.PlayMaker.ActionCategory("HaloHalo")]
    public class ModifyCoinsAction : HutongGames.PlayMaker.FsmStateAction
    {
        public HutongGames.PlayMaker.FsmInt _amount;

        public override void OnEnter()
        {
            // The balance is read first and written back with the change, so the amount is
            // relative.
            var value = DBManager.GetFunds("coins");
            DBManager.SetFunds("coins", _amount.Value + value);
            Finish();
        }
    }
} // namespace Lantevia.Games
