/*
 * Reads the player data entry under dbKey's value, converts it with AsInt into saveAs, then
 * finishes.
 */
using SIS;
using UnityEngine;
using Data;

namespace Lantevia.Games.PlayMakerActions
{
    [HutongGames.PlayMaker.ActionCategory("HaloHalo")]
    public class GetPlayerDataIntAction : HutongGames.PlayMaker.FsmStateAction
    {
        public StringVariable dbKey;
        public HutongGames.PlayMaker.FsmInt saveAs;

        public override void OnEnter() {
            saveAs.Value = DBManager.GetPlayerData(dbKey.Value).AsInt;
            Finish();
        }
    }
} // namespace Lantevia.Games.PlayMakerActions
