namespace Lantevia.Games {
	public static class ScoreUtility {
		/// <summary>
		/// 4 + rarity + level × (rarity + 1), the rule InitializeMarbletypesAction applies. The big
		/// form gets the same score there, so isBigMarble does not change it.
		/// </summary>
		public static int GetComputedJewelScore(int rarity, int level, bool isBigMarble) {
			return 4 + rarity + level * (rarity + 1);
		}
	}
}
