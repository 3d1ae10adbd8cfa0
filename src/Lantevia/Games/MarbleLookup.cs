/*
 * Finds a marble's sprites by match id and rarity. When there is no entry, or the entry's sprite
 * is unset, it falls back to that match id's DefaultMapping. Each lookup scans its array in order,
 * so the first matching entry wins.
 */
using UnityEngine;

namespace Lantevia.Games {
	/// <summary>
	/// Icons and texts per match id and rarity, with a per-type DefaultMapping for missing sprites.
	/// </summary>
	[CreateAssetMenu(menuName = "Config/Marble Lookup")]
	public class MarbleLookup : ScriptableObject {
		public MarbleIconPointsData[] iconData;
		public DefaultMapping[] defaultMappings;

		/// <summary>
		/// The first entry of that match id, whatever its rarity, or null.
		/// </summary>
		public MarbleIconPointsData GetIconData(int matchId) {
			foreach (var data in iconData) {
				if (data.marbleType.MatchID == matchId) {
					return data;
				}
			}
			return null;
		}

		/// <summary>
		/// Both the match id and the rarity must agree; returns null when no entry has that pair.
		/// </summary>
		public MarbleIconPointsData GetIconData(int matchId, int rarity) {
			foreach (var data in iconData) {
				if (data.marbleType.MatchID == matchId && data.marbleRarity == rarity) {
					return data;
				}
			}
			return null;
		}

		public Sprite GetRarityImage(int matchId, int rarity) {
			var data = GetIconData(matchId, rarity);
			// An entry whose sprite is null falls through to the default, just as a missing entry
			// does.
			if (data != null && data.marbleSprite != null) {
				return data.marbleSprite;
			}
			return GetDefault(matchId).defaultIcon;
		}

		public Sprite GetBigRarityImage(int matchId, int rarity) {
			var data = GetIconData(matchId, rarity);
			if (data != null && data.bigMarbleSprite != null) {
				return data.bigMarbleSprite;
			}
			return GetDefault(matchId).defaultBigIcon;
		}

		public Sprite GetBigGlossImage(int matchId, int rarity) {
			var data = GetIconData(matchId, rarity);
			if (data != null && data.bigGloss != null) {
				return data.bigGloss;
			}
			return GetDefault(matchId).bigGloss;
		}

		/// <summary>
		/// Returns the first mapping whose matchType has this match id, or null.
		/// </summary>
		private DefaultMapping GetDefault(int matchId) {
			foreach (var mapping in defaultMappings) {
				if (mapping.matchType.MatchID == matchId) {
					return mapping;
				}
			}
			return null;
		}
	}
}
