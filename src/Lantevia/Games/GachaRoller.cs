using System;
using System.Collections.Generic;
using ShockUI;
using UnityEngine;

namespace Lantevia.Games {
	/// <summary>
	/// Rolls a chest's jewels: each a marble type from marbleTypes and a rarity drawn by the chest's
	/// rarity weights (index = rarity).
	/// </summary>
	[CreateAssetMenu(menuName = "Config/Gacha Roller")]
	public class GachaRoller : ScriptableObject {
		public Marbletype[] marbleTypes;
		public ChestContent[] chests;

		/// <summary>
		/// Counts keyed "matchId-rarity", e.g. "2-1" -> 3.
		/// </summary>
		public Dictionary<string, int> RollChestContent(int chestIndex) {
			var chest = chests[chestIndex];
			var rarityWeights = new Dictionary<int, int>();
			for (int rarity = 0; rarity < chest.rarityWeights.Length; rarity++) {
				rarityWeights.Add(rarity, chest.rarityWeights[rarity]);
			}
			var counts = new Dictionary<string, int>();
			for (int i = 0; i < chest.jewelCount; i++) {
				var marble = marbleTypes[UnityEngine.Random.Range(0, marbleTypes.Length)];
				string key = marble.MatchID + "-" + WeightedRandomizer.From(rarityWeights).TakeOne();
				int count;
				counts.TryGetValue(key, out count);
				counts[key] = count + 1;
			}
			return counts;
		}
	}

	[Serializable]
	public class ChestContent {
		public int jewelCount;
		public int[] rarityWeights;
	}
}
