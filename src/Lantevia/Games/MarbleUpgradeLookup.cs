/*
 * Asset holding upgrade data for each marble rarity, looked up by rarity through GetUpgradeData.
 */
using UnityEngine;

namespace Lantevia.Games
{
    [CreateAssetMenu(menuName = "Config/Marble Upgrade Lookup")]
    public class MarbleUpgradeLookup:ScriptableObject
    {
        public MarbleUpgradeData[] allMarbleData;
		public int gemToCoinValue = 100;

        public MarbleUpgradeData GetUpgradeData(int rarity) {
            // Scans in array order and returns the first match. Later entries with the same rarity
            // are never returned, and an empty array yields null.
            foreach(var data in allMarbleData) {
                if(data.marbleRarity == rarity) {
                    return data;
                }
            }
            return null;
        }
    }

    [System.Serializable]
    public class MarbleUpgradeData
    {
        public int marbleRarity;
        public LevelCoinMapping[] coinMapping;
    }

    [System.Serializable]
    public class LevelCoinMapping
    {
        public int gemsRequired;
        public int amount;
    }
}
