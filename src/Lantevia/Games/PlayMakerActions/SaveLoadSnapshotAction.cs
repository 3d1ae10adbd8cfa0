/*
 * Moves the leaderboard snapshot string between _snapshot and player data under
 * LEADERBOARD_SNAPSHOT. SAVE wraps the string in JSONData and stores it; LOAD reads it back.
 */
using SIS;
using SimpleJSON;
using UnityEngine;

namespace Lantevia.Games.PlayMakerActions
{
    [HutongGames.PlayMaker.ActionCategory("HaloHalo")]
    public class SaveLoadSnapshotAction : HutongGames.PlayMaker.FsmStateAction
    {
        public enum State { SAVE, LOAD }
        public State state;

        public HutongGames.PlayMaker.FsmString _snapshot;
        public override void OnEnter()
        {
            if (state == State.SAVE) {
                DBManager.SetPlayerData("LEADERBOARD_SNAPSHOT", new JSONData(_snapshot.Value));
            }
            else {
                // The stored node becomes a string through SimpleJSON's implicit conversion.
                _snapshot.Value = DBManager.GetPlayerData("LEADERBOARD_SNAPSHOT");
            }
            Finish();
        }
    }
} // namespace Lantevia.Games.PlayMakerActions
