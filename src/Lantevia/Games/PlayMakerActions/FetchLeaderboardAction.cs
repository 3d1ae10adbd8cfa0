/*
 * Requests the current or previous leaderboard from SubscriptionClientAPI and waits for a
 * callback. A result that has a leaderboard stores its raw string in _ToSave and raises
 * _onFetchSuccesful. A result without one, or an error callback, logs an error and raises
 * _onFetchError. Finish is not called, so the state moves on only through these events.
 */
using Subscription;
using Subscription.ClientModels;
using UnityEngine;

namespace Lantevia.Games.PlayMakerActions
{
    [HutongGames.PlayMaker.ActionCategory("HaloHalo")]
    public class FetchLeaderboardAction : HutongGames.PlayMaker.FsmStateAction
    {
	    /// <summary>
	    /// Picks the board that is requested: CURRENT asks for bagani_current and PREVIOUS for
	    /// bagani_previous.
	    /// </summary>
	    public enum LeaderboardState {
		    CURRENT,
		    PREVIOUS
	    }
	    public LeaderboardState _leaderboardState;
        public HutongGames.PlayMaker.FsmString _ToSave;
        public HutongGames.PlayMaker.FsmEvent _onFetchSuccesful;
        public HutongGames.PlayMaker.FsmEvent _onFetchError;

        public override void OnEnter()
        {
            SubscriptionClientAPI.GetLeaderboard(_leaderboardState == LeaderboardState.CURRENT ? "bagani_current" : "bagani_previous", OnGetLeaderboardCallback, OnErrorCallback);
        }

        void OnGetLeaderboardCallback(GetLeaderboardResult result)
        {
            if (result.HasLeaderboard)
            {
				_ToSave.Value = result.leaderboard;
				DebugHelper(result.leaderboard, _leaderboardState);
                Fsm.Event(_onFetchSuccesful);
            }
            else
            {
                Debug.LogError("LEADERBOARD: error!");
                Fsm.Event(_onFetchError);
            }
        }

        void OnErrorCallback(SubscriptionError error)
        {
            Debug.LogError("LEADERBOARD: error!");
            Fsm.Event(_onFetchError);
        }

		/// <summary>
		/// Logs the fetched board, labelled with the state it was requested for.
		/// </summary>
		void DebugHelper (string lb, LeaderboardState state) {
			if (state == LeaderboardState.CURRENT) {
				Debug.Log("CURRENT LEADERBOARD: " + lb);
			}
			else {
				Debug.Log("PREVIOUS LEADERBOARD: " + lb);
			}
		}

    }
} // namespace Lantevia.Games.PlayMakerActions
