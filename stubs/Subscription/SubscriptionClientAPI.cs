// Stand-in for the subscription SDK's client calls: answered in process through the callbacks, unpaid, no network.
using System;
using System.Collections.Generic;
using Subscription.ClientModels;
using Subscription.Internal;
using Subscription.Serialization.JsonFx;
using Account = Subscription.SubscriptionServer.Account;
using Entry = Subscription.SubscriptionServer.LeaderboardEntry;
using Status = Subscription.ClientModels.GetSubscriptionStatusResult.StatusCode;

namespace Subscription {
	public static class SubscriptionClientAPI {
		static readonly Dictionary<string, string> _carriers = Carriers(
			"globe", "0905 0906 0915 0916 0917 0926 0927 0935 0936 0945 0955 0956 0966 0967 0975 0976 0977 0995 0997",
			"smart", "0907 0908 0909 0910 0912 0918 0919 0920 0921 0928 0929 0930 0938 0939 0946 0947 0948 0949 0950 0951 0998 0999",
			"sun", "0922 0923 0924 0925 0931 0932 0933 0934 0940 0941 0942 0943 0944 0973 0974");

		public static void GetVersionAndLocation(Action<GetVersionAndLocationResult> onSuccess, Action<SubscriptionError> onError) {
			if (!Offline(onError)) {
				onSuccess(new GetVersionAndLocationResult { version = SubscriptionServer.Version, location = SubscriptionServer.Location });
			}
		}

		// A fresh random code for a well-formed number; a resend keeps the code already sent.
		public static void GetVerificationCode(bool resend, string mobileNumber, Action<GetVerificationCodeResult> onSuccess, Action<SubscriptionError> onError) {
			string number = Number(mobileNumber, onError);
			if (number == null) {
				return;
			}
			Account account = SubscriptionServer.AccountOf(number);
			if (!resend || account.Code == null) {
				account.Code = Random.Shared.Next(0, 1000000).ToString("D6");
			}
			onSuccess(new GetVerificationCodeResult());
		}

		public static void VerifyNumber(string code, string mobileNumber, Action<VerifyNumberResult> onSuccess, Action<SubscriptionError> onError) {
			string number = Number(mobileNumber, onError);
			if (number == null) {
				return;
			}
			Account account = SubscriptionServer.AccountOf(number);
			if (account.Code == null || account.Code != code) {
				Fail(onError, "Wrong code", "The verification code is incorrect.");
				return;
			}
			account.Code = null;
			account.Verified = true;
			onSuccess(new VerifyNumberResult());
		}

		public static void GetTelco(string mobileNumber, Action<GetTelcoResult> onSuccess, Action<SubscriptionError> onError) {
			string number = Number(mobileNumber, onError);
			if (number == null) {
				return;
			}
			if (!_carriers.TryGetValue(number.Substring(0, 4), out string telco)) {
				Fail(onError, "Unknown telco", "No supported carrier serves " + mobileNumber + ".");
				return;
			}
			onSuccess(new GetTelcoResult { Telco = telco });
		}

		// The status of the profile's number; keeps the save data it is sent.
		public static void GetSubscriptionStatus(string saveData, Action<GetSubscriptionStatusResult> onSuccess, Action<SubscriptionError> onError) {
			if (Offline(onError)) {
				return;
			}
			if (SubscriptionServer.MultipleLogin) {
				Fail(onError, "Multiple login", "This number is logged in on another device.");
				return;
			}
			Account account = Registered(ProfileNumber(), onError);
			if (account == null) {
				return;
			}
			if (saveData != null) {
				account.SaveData = saveData;
			}
			GetSubscriptionStatusResult result = new GetSubscriptionStatusResult {
				Status = account.Status,
				IsSubscribed = account.Status != Status.INSUFFICIENT_LOAD,
				IsFreshSubscription = account.Fresh
			};
			account.Fresh = false;
			if (account.Status == Status.TRIAL_STARTED) {
				account.Status = Status.TRIAL_ONGOING;
			}
			onSuccess(result);
		}

		// Billing answers unpaid: there is never load to pay with.
		public static void Subscribe(Action<SubscribeResult> onSuccess, Action<SubscriptionError> onError) {
			if (!Offline(onError)) {
				Fail(onError, "Insufficient load", "Not enough load to subscribe.");
			}
		}

		// Only a code a test registered is accepted, once; it makes the number's status ACTIVE_PROMO.
		public static void ClaimPromoCode(string code, Action<ClaimPromoCodeResult> onSuccess, Action<SubscriptionError> onError, string mobileNumber) {
			if (Offline(onError)) {
				return;
			}
			Account account = Registered(string.IsNullOrEmpty(mobileNumber) ? ProfileNumber() : mobileNumber, onError);
			if (account == null) {
				return;
			}
			if (code == null || !SubscriptionServer.PromoCodes.Remove(code)) {
				Fail(onError, "Invalid promo code", "This promo code is not valid.");
				return;
			}
			account.Status = Status.ACTIVE_PROMO;
			account.Fresh = true;
			onSuccess(new ClaimPromoCodeResult());
		}

		public static void GetRealWorldReward(Action<GetRealWorldRewardResult> onSuccess, Action<SubscriptionError> onError) {
			if (!Offline(onError)) {
				onSuccess(new GetRealWorldRewardResult {
					Status = SubscriptionServer.RealWorldReward ? GetRealWorldRewardResult.StatusCode.REALWORLD : GetRealWorldRewardResult.StatusCode.INGAME
				});
			}
		}

		// Adds the score to the tribe's total on the current board.
		public static void SaveLeaderboardStatus(string tribeId, string score, Action<SaveLeaderboardResult> onSuccess, Action<SubscriptionError> onError) {
			if (Offline(onError)) {
				return;
			}
			if (string.IsNullOrEmpty(tribeId) || !int.TryParse(score, out int points)) {
				Fail(onError, "Invalid score", "Cannot save score " + score + " for tribe " + tribeId + ".");
				return;
			}
			Dictionary<string, Entry> board = SubscriptionServer.Boards["bagani_current"];
			if (!board.TryGetValue(tribeId, out Entry entry)) {
				entry = new Entry { id = tribeId };
				board[tribeId] = entry;
			}
			entry.score += points;
			entry.date = SubscriptionServer.Today();
			onSuccess(new SaveLeaderboardResult { Status = SaveLeaderboardResult.StatusCode.SCORE_SAVED });
		}

		// {"leaderboardEntries":[{"id":..,"score":..,"date":"yyyy-MM-dd"},..]}, or no leaderboard while the board is empty.
		public static void GetLeaderboard(string name, Action<GetLeaderboardResult> onSuccess, Action<SubscriptionError> onError) {
			if (Offline(onError)) {
				return;
			}
			if (name == null || !SubscriptionServer.Boards.TryGetValue(name, out Dictionary<string, Entry> board)) {
				Fail(onError, "Unknown leaderboard", "There is no leaderboard " + name + ".");
				return;
			}
			GetLeaderboardResult result = new GetLeaderboardResult();
			if (board.Count > 0) {
				result.leaderboard = JsonWriter.Serialize(new SubscriptionServer.LeaderboardText { leaderboardEntries = new List<Entry>(board.Values) });
			}
			onSuccess(result);
		}

		static string ProfileNumber() {
			return SingletonMonoBehaviour<SubscriptionProfileManager>.instance.profile.MobileNumber;
		}

		static Account Registered(string mobileNumber, Action<SubscriptionError> onError) {
			string number = SubscriptionServer.Normalize(mobileNumber);
			if (number == null || !SubscriptionServer.Accounts.TryGetValue(number, out Account account) || !account.Verified) {
				Fail(onError, "Not registered", "Register a mobile number first.");
				return null;
			}
			return account;
		}

		static string Number(string mobileNumber, Action<SubscriptionError> onError) {
			if (Offline(onError)) {
				return null;
			}
			string number = SubscriptionServer.Normalize(mobileNumber);
			if (number == null) {
				Fail(onError, "Invalid number", "Enter a mobile number of 11 digits starting with 09 or 12 starting with 639.");
			}
			return number;
		}

		static bool Offline(Action<SubscriptionError> onError) {
			if (SubscriptionServer.Offline) {
				Fail(onError, "No connection", "Cannot reach the server.");
			}
			return SubscriptionServer.Offline;
		}

		static void Fail(Action<SubscriptionError> onError, string name, string message) {
			onError(new SubscriptionError { Code = SubscriptionResultCode.Instance.GetByCode(name), ErrorMessage = message });
		}

		static Dictionary<string, string> Carriers(params string[] telcoAndPrefixes) {
			Dictionary<string, string> table = new Dictionary<string, string>();
			for (int i = 0; i < telcoAndPrefixes.Length; i += 2) {
				foreach (string prefix in telcoAndPrefixes[i + 1].Split(' ')) {
					table[prefix] = telcoAndPrefixes[i];
				}
			}
			return table;
		}
	}
}
