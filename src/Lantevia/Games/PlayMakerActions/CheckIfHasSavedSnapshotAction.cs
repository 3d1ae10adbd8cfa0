/*
 * Branches on whether player data holds a LEADERBOARD_SNAPSHOT entry. It sends _onTrue when
 * DBManager returns a node and _onFalse when it returns null, then finishes.
 */
using SIS;
using UnityEngine;

namespace Lantevia.Games.PlayMakerActions
{
	[HutongGames.PlayMaker.ActionCategory("HaloHalo")]
	public class CheckIfHasSavedSnapshotAction : HutongGames.PlayMaker.FsmStateAction
	{
		public HutongGames.PlayMaker.FsmEvent _onTrue;
		public HutongGames.PlayMaker.FsmEvent _onFalse;

		public override void OnEnter ()
		{
			var snapshot = DBManager.GetPlayerData("LEADERBOARD_SNAPSHOT");
			if (snapshot != null) {
				Fsm.Event(_onTrue);
			}
			else {
				Fsm.Event(_onFalse);
			}
			Finish();
		}
	}

} // namespace Lantevia.Games.PlayMakerActions
