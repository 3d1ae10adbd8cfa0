/*
 * Stores value as an integer JSON node in player data under dbKey's value, the write counterpart
 * of GetPlayerDataIntAction, then finishes.
 */
using SIS;
using SimpleJSON;
using Data;
using UnityEngine;

namespace Lantevia.Games.PlayMakerActions
{
    [HutongGames.PlayMaker.ActionCategory("HaloHalo")]
    public class SetPlayerDataIntAction : HutongGames.PlayMaker.FsmStateAction
    {
        public StringVariable dbKey;
        public HutongGames.PlayMaker.FsmInt value;

        public override void OnEnter() {
            DBManager.SetPlayerData(dbKey.Value, new JSONData(value.Value));
            Finish();
        }
    }
} // namespace Lantevia.Games.PlayMakerActions
