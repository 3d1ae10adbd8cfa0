// Stand-in for the subscription SDK's request results, errors, result codes and settings.
using System;

namespace Subscription.ClientModels {
	public class GetLeaderboardResult {
		public string leaderboard;
		public bool HasLeaderboard {
			get { return !string.IsNullOrEmpty(leaderboard); }
		}
	}

	public class SaveLeaderboardResult {
		public string Status;
		public static class StatusCode {
			public const string SCORE_SAVED = "SCORE_SAVED";
		}
	}

	public class GetVersionAndLocationResult {
		public float version;
		public string location;
	}

	public class GetRealWorldRewardResult {
		public string Status;
		public static class StatusCode {
			public const string REALWORLD = "REALWORLD";
			public const string INGAME = "INGAME";
		}
	}

	public class GetSubscriptionStatusResult {
		public string Status;
		public bool IsSubscribed;
		public bool IsFreshSubscription;
		public static class StatusCode {
			public const string ACTIVE = "ACTIVE";
			public const string ACTIVE_PROMO = "ACTIVE_PROMO";
			public const string TRIAL_STARTED = "TRIAL_STARTED";
			public const string TRIAL_ONGOING = "TRIAL_ONGOING";
			public const string INSUFFICIENT_LOAD = "INSUFFICIENT_LOAD";
		}
	}

	public class GetTelcoResult {
		public string Telco;
	}

	public class GetVerificationCodeResult {
	}

	public class VerifyNumberResult {
	}

	public class ClaimPromoCodeResult {
	}

	public class SubscribeResult {
	}
}

namespace Subscription {
	public class SubscriptionError {
		public string ErrorMessage;
		public int Code;
	}

	public class SubscriptionResultCode {
		public static readonly SubscriptionResultCode Instance = new SubscriptionResultCode();

		static readonly string[] _names = {
			"No connection", "Invalid number", "Wrong code", "Unknown telco", "Not registered", "Multiple login",
			"Insufficient load", "Invalid promo code", "Unknown leaderboard", "Invalid score"
		};

		// The numeric code of a named result, -1 for a name it does not know.
		public int GetByCode(string name) {
			return Array.IndexOf(_names, name);
		}
	}

	public enum SubscriptionFlow { DIRECT, TRIAL_PERIOD }

	public enum SubscriptionAPKType { GENERAL, WOOT }

	public class SubscriptionSettings {
		public static SubscriptionSettings Instance { get; set; } = new SubscriptionSettings();

		public bool IsEnabled = true;
		public SubscriptionFlow SubscriptionFlow = SubscriptionFlow.DIRECT;
		public float ServerVersion = 1f;
		public SubscriptionAPKType APK = SubscriptionAPKType.GENERAL;
		public string APKUrl;

		public string GetAPKUrl() {
			return APKUrl;
		}
	}
}
