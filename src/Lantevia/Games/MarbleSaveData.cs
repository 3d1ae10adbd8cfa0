using System;
using System.Collections.Generic;
using SIS;
using SimpleJSON;
using Subscription.Serialization.JsonFx;

namespace Lantevia.Games {
	/// <summary>
	/// One jewel's save record. A level below 0 means locked. Every change is written at once under
	/// "{matchId}-{rarity}-data" in DBManager player data, since callers never save it themselves.
	/// </summary>
	[Serializable]
	public class MarbleSaveData {
		public int matchId;
		public int matchValue;
		public int rarity;
		public int currentLevel;
		public int numberOwned;

		public int GetNumberOwned() {
			return numberOwned;
		}

		/// <summary>
		/// The first copy of a locked jewel unlocks it at level 1, the level an unlocked jewel starts at.
		/// </summary>
		public void AddToInventory(int count) {
			numberOwned += count;
			if (currentLevel < 0) {
				currentLevel = 1;
			}
			Save();
		}

		public void ConsumeInventory(int count) {
			numberOwned -= count;
			Save();
		}

		public void IncreaseLevel() {
			currentLevel++;
			Save();
		}

		private string Key {
			get { return matchId + "-" + rarity + "-data"; }
		}

		private void Save() {
			DBManager.SetPlayerData(Key, new JSONData(JsonWriter.Serialize(this)));
		}

		/// <summary>
		/// One record per base marble for rarities 0 to 2: rarity 0 at level 1, the others locked at
		/// -1, none owned. Records already stored are left as they are.
		/// </summary>
		public static List<MarbleSaveData> CreateMarbleSaveData(Marbletype[] baseMarbles) {
			var list = new List<MarbleSaveData>();
			foreach (var marble in baseMarbles) {
				for (int rarity = 0; rarity <= 2; rarity++) {
					var data = new MarbleSaveData();
					data.matchId = marble.MatchID;
					data.matchValue = marble.MatchValue;
					data.rarity = rarity;
					data.currentLevel = rarity == 0 ? 1 : -1;
					if (DBManager.GetPlayerData(data.Key) == null) {
						data.Save();
					}
					list.Add(data);
				}
			}
			return list;
		}
	}

	[Serializable]
	public class MarbleSaveDataList {
		public List<MarbleSaveData> allData;
	}
}
