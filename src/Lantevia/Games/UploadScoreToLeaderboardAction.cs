/*
 * Uploads the total score for the player's chosen tribe to the leaderboard. The action ends right
 * after starting the request, so the outcome reaches the graph later as an event: onSaveSuccesful
 * when the status is SCORE_SAVED, otherwise onSaveError. Without a tribe, nothing is sent and no
 * event fires.
 */
using DarkTonic.MasterAudio;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using Subscription;
using Subscription.ClientModels;
using UnityEngine;

namespace Lantevia.Games {
	public class UploadScoreToLeaderboardAction : ActionTask<GraphOwner> {
		public ScoreHandler scoreHandler;
		public BBParameter<string> onSaveSuccesful;
		public BBParameter<string> onSaveError;

		protected override void OnExecute () {
			if (TribalSelector.HasTribe ()) {
				SubscriptionClientAPI.SaveLeaderboardStatus (TribalSelector.GetTribe (), scoreHandler.TotalScore.ToString (), OnSuccessCallback, OnErrorCallback);
			}
			EndAction ();
		}

		void OnSuccessCallback (SaveLeaderboardResult result) {
			if (result.Status == SaveLeaderboardResult.StatusCode.SCORE_SAVED) {
				agent.SendEvent (onSaveSuccesful.value);
			}
			else {
				// Any other status is reported through the error path with no error object.
				OnErrorCallback (null);
			}
		}

		void OnErrorCallback (SubscriptionError error) {
			agent.SendEvent (onSaveError.value);
			Debug.Log ("Error trying to upload to leaderboard!");
		}
	}
}
