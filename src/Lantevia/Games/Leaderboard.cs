using System;
using System.Collections.Generic;
using System.Linq;
using Subscription.Serialization.JsonFx;

namespace Lantevia.Games {
	/// <summary>
	/// The server's leaderboard JSON: {"leaderboardEntries":[{"id":..,"score":..,"date":"yyyy-MM-dd"}]}.
	/// </summary>
	public static class Leaderboard {
		[Serializable]
		public class LeaderboardEntry {
			public string id;
			public int score;
			public string date;
		}

		[Serializable]
		public class LeaderboardEntryCollection {
			public List<LeaderboardEntry> leaderboardEntries;
		}

		/// <summary>
		/// Highest score first; equal scores keep the server's order.
		/// </summary>
		public static List<LeaderboardEntry> ParseToSortedLeaderboard(string json) {
			var collection = JsonReader.Deserialize<LeaderboardEntryCollection>(json);
			return collection.leaderboardEntries.OrderByDescending(entry => entry.score).ToList();
		}
	}
}
