/*
 * Compares the dates of a fetched and a stored leaderboard snapshot. It sends _OnTrue when the
 * fetched date is at least _dayThreshold days after the stored one, otherwise _OnFalse. Both
 * snapshots are deserialized from JSON, and only each one's first entry date is read.
 */
using Subscription.Serialization.JsonFx;
using UnityEngine;
using System;

namespace Lantevia.Games.PlayMakerActions
{
	[HutongGames.PlayMaker.ActionCategory("HaloHalo")]
	public class CheckIfSnapshotIsOldAction : HutongGames.PlayMaker.FsmStateAction
	{
		public int _dayThreshold;
		public HutongGames.PlayMaker.FsmString _fetchedSnapshot;
		public HutongGames.PlayMaker.FsmString _storedSnapshot;
		public HutongGames.PlayMaker.FsmEvent _OnTrue;
		public HutongGames.PlayMaker.FsmEvent _OnFalse;

		public override void OnEnter()
		{
			var fetchedEntries = JsonReader.Deserialize<Leaderboard.LeaderboardEntryCollection>(_fetchedSnapshot.Value).leaderboardEntries;
			var storedEntries = JsonReader.Deserialize<Leaderboard.LeaderboardEntryCollection>(_storedSnapshot.Value).leaderboardEntries;
			var breaker = '-';
			// The date must be three hyphen-separated integers read as year, month and day; any
			// other shape fails in Split indexing or int.Parse.
			var fetchedDateSplit = fetchedEntries[0].date.Split(breaker);
			var storedDateSplit = storedEntries[0].date.Split(breaker);

			var fetchedDate = new DateTime(int.Parse(fetchedDateSplit[0]), int.Parse(fetchedDateSplit[1]), int.Parse(fetchedDateSplit[2]));
			var storedDate = new DateTime(int.Parse(storedDateSplit[0]), int.Parse(storedDateSplit[1]), int.Parse(storedDateSplit[2]));

			// Days is the whole-day part and is negative when the stored date is later; with
			// fetched day 10 and stored day 3 of one month it is 7.
			var diff = fetchedDate - storedDate;
			if(diff.Days >= _dayThreshold) {
				Fsm.Event(_OnTrue);
			}
			else {
				Fsm.Event(_OnFalse);
			}			
		}
	}
} // namespace Lantevia.Games.PlayMakerActions
