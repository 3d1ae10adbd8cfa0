/*
 * Applies the player's saved marble selection to the assigned marble lookup. When PlayerPrefs
 * holds SelectedMarblesData, the list is deserialized. For each saved marble, the normal and big
 * marble types for its match id get their icon, gloss, match sound and score from its rarity and
 * level. Without the key nothing changes and the action just finishes.
 */
using UnityEngine;
using Subscription.Serialization.JsonFx;

namespace Lantevia.Games.PlayMakerActions
{
    [HutongGames.PlayMaker.ActionCategory("HaloHalo")]
    public class InitializeMarbletypesAction : HutongGames.PlayMaker.FsmStateAction
    {

		public MarbletypeHolder _marbletypeHolder;
		public MarbleLookup referenceLookup;
		public MarbleSaveDataList selectedList;
		public SpriteRenderer _spriteRenderer;

        public override void Reset() {
            _marbletypeHolder = null;
            _spriteRenderer = null;
        }

		public override void OnEnter() {
            if (PlayerPrefs.HasKey("SelectedMarblesData")) {
                // selectedList is replaced with freshly deserialized data on each entry.
                selectedList = JsonReader.Deserialize<MarbleSaveDataList>(PlayerPrefs.GetString("SelectedMarblesData"));
                foreach (var marble in selectedList.allData) {
                    referenceLookup.GetIconData(marble.matchId).marbleType.Icon = referenceLookup.GetRarityImage(marble.matchId, marble.rarity);
                    referenceLookup.GetIconData(marble.matchId).bigMarbleType.Icon = referenceLookup.GetBigRarityImage(marble.matchId, marble.rarity);
                    // Gloss and match sound come from the selected rarity's entry; the big form takes its big gloss.
                    var rarityData = referenceLookup.GetIconData(marble.matchId, marble.rarity);
                    // Without an entry for that rarity, gloss and sound keep their previous
                    // values.
                    if (rarityData != null) {
                        referenceLookup.GetIconData(marble.matchId).marbleType.Gloss = rarityData.gloss;
                        referenceLookup.GetIconData(marble.matchId).marbleType.MatchSFX = rarityData.matchSfx;
                        referenceLookup.GetIconData(marble.matchId).bigMarbleType.Gloss = rarityData.bigGloss;
                        referenceLookup.GetIconData(marble.matchId).bigMarbleType.MatchSFX = rarityData.matchSfx;
                    }
                    // Score is 4 + rarity + level × (rarity + 1): rarity 2 at level 3 gives 4 + 2
                    // + 9 = 15, and rarity 0 at level 0 gives 4. Both forms get the same score.
                    referenceLookup.GetIconData(marble.matchId).marbleType.ScoreValue = 4 + marble.rarity + (marble.currentLevel * (marble.rarity + 1));
                    referenceLookup.GetIconData(marble.matchId).bigMarbleType.ScoreValue = 4 + marble.rarity + (marble.currentLevel * (marble.rarity + 1));
                }
            }
			Finish();
		}
	}
} // namespace Lantevia.Games.PlayMakerActions
