// Stand-in for the subscription SDK's game, billing and sign-in server: its state, kept in process, and the test-side calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using Subscription.ClientModels;

namespace Subscription {
	public static class SubscriptionServer {
		internal class Account {
			public string Code;
			public bool Verified;
			public string Status = GetSubscriptionStatusResult.StatusCode.INSUFFICIENT_LOAD;
			public bool Fresh;
			public string SaveData;
		}

		internal class LeaderboardEntry {
			public string id;
			public int score;
			public string date;
		}

		internal class LeaderboardText {
			public List<LeaderboardEntry> leaderboardEntries;
		}

		internal static Dictionary<string, Account> Accounts;
		internal static HashSet<string> PromoCodes;
		internal static Dictionary<string, Dictionary<string, LeaderboardEntry>> Boards;

		// What the server answers to GetVersionAndLocation.
		public static float Version;
		public static string Location;
		// Every request fails with "No connection" while set.
		public static bool Offline;
		// GetSubscriptionStatus fails with "Multiple login" while set.
		public static bool MultipleLogin;
		// GetRealWorldReward answers REALWORLD while set, else INGAME.
		public static bool RealWorldReward;

		static SubscriptionServer() {
			Reset();
		}

		// Test: back to a server that knows no one, offers no promo code and holds no scores.
		public static void Reset() {
			Accounts = new Dictionary<string, Account>();
			PromoCodes = new HashSet<string>();
			Boards = new Dictionary<string, Dictionary<string, LeaderboardEntry>> {
				{ "bagani_current", new Dictionary<string, LeaderboardEntry>() },
				{ "bagani_previous", new Dictionary<string, LeaderboardEntry>() }
			};
			Version = 1f;
			Location = "PH";
			Offline = false;
			MultipleLogin = false;
			RealWorldReward = false;
		}

		// The verification code the server sent to this number by SMS, or null.
		public static string SentCode(string mobileNumber) {
			string number = Normalize(mobileNumber);
			return number != null && Accounts.TryGetValue(number, out Account account) ? account.Code : null;
		}

		public static void AddPromoCode(string code) {
			PromoCodes.Add(code);
		}

		public static void StartTrial(string mobileNumber) {
			SetStatus(mobileNumber, GetSubscriptionStatusResult.StatusCode.TRIAL_STARTED);
		}

		public static void MarkSubscribed(string mobileNumber) {
			SetStatus(mobileNumber, GetSubscriptionStatusResult.StatusCode.ACTIVE);
		}

		// The period ends: the current tribe scores become the previous board and the current one starts empty.
		public static void EndLeaderboardPeriod() {
			Boards["bagani_previous"] = Boards["bagani_current"];
			Boards["bagani_current"] = new Dictionary<string, LeaderboardEntry>();
		}

		static void SetStatus(string mobileNumber, string status) {
			Account account = AccountOf(Normalize(mobileNumber));
			account.Verified = true;
			account.Status = status;
			account.Fresh = true;
		}

		internal static Account AccountOf(string number) {
			if (!Accounts.TryGetValue(number, out Account account)) {
				account = new Account();
				Accounts[number] = account;
			}
			return account;
		}

		// "09XXXXXXXXX" for a well-formed number ("09" + 9 digits, or "639" + 9 digits), else null.
		internal static string Normalize(string mobileNumber) {
			if (string.IsNullOrEmpty(mobileNumber)) {
				return null;
			}
			foreach (char c in mobileNumber) {
				if (c < '0' || c > '9') {
					return null;
				}
			}
			if (mobileNumber.Length == 11 && mobileNumber.StartsWith("09", StringComparison.Ordinal)) {
				return mobileNumber;
			}
			if (mobileNumber.Length == 12 && mobileNumber.StartsWith("639", StringComparison.Ordinal)) {
				return "0" + mobileNumber.Substring(2);
			}
			return null;
		}

		internal static string Today() {
			return DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
		}
	}
}
