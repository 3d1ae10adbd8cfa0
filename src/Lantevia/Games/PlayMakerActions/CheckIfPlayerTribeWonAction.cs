/*
 * Parses the snapshot string into a sorted leaderboard and sends _onTrue when the player's tribe
 * owns the first entry, otherwise _onFalse.
 */
using Subscription.Serialization.JsonFx;
using UnityEngine;
using System.Linq;

namespace Lantevia.Games.PlayMakerActions
{
	[HutongGames.PlayMaker.ActionCategory("HaloHalo")]
	public class CheckIfPlayerTribeWonAction : HutongGames.PlayMaker.FsmStateAction
	{

		public HutongGames.PlayMaker.FsmString _snapshot;
		public HutongGames.PlayMaker.FsmEvent _onTrue;
		public HutongGames.PlayMaker.FsmEvent _onFalse;

		public override void OnEnter() {
			var entryList = Leaderboard.ParseToSortedLeaderboard(_snapshot.Value);
			var tribe = TribalSelector.GetTribe();
			
			// The winner is the first entry of the sorted list; an empty list makes First throw.
			var tribeWon = entryList.First();

			if (tribeWon.id == tribe) {
				Fsm.Event(_onTrue);
			}
			else {
				Fsm.Event(_onFalse);
			}
		}
	}
} // namespace Lantevia.Games.PlayMakerActions
