/*
 * Builds the rune jewel screen by hand under one inactive root, points its managers, rune holders,
 * equip slots and fly-in jewel at in-memory lookups, and then switches the root on to run the
 * start-up a scene would. Per-rune save records are JSON under "match-rarity-data" keys in
 * DBManager. The equipped selection is kept in PlayerPrefs and the full record list in
 * ObscuredPrefs. The tests cover first-run seeding, loading stored data, switching and saving
 * slots, upgrades paid in coins or converted gems, the fly-in equip and the points pulse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using DarkTonic.MasterAudio;
using Lantevia.Games;
using Lantevia.Games.PlayMakerActions;
using SIS;
using SimpleJSON;
using Subscription.Serialization.JsonFx;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

namespace Games.Tests {
	/// <summary>The rune jewel screen (holders, selection screen, rune panel) joined as its scene joins it.</summary>
	public class JewelTests : EngineTest {
		/// <summary>
		/// Root of every screen object; it stays inactive until Begin, so no component starts
		/// before the wiring below is done.
		/// </summary>
		readonly GameObject _scene;
		/// <summary>
		/// Two marble types with match ids 1 and 2; each rune below is one of these at rarity 0, 1
		/// or 2.
		/// </summary>
		readonly Marbletype[] _types;
		readonly MarbleLookup _lookup;
		readonly TempJewelSelectionManager _temp;
		readonly JewelSelectionManager _jsm;
		/// <summary>
		/// Four rune holders on the screen and two equip slots, one per marble type.
		/// </summary>
		readonly JewelHolderUI[] _holders, _selected;
		readonly TextMeshProUGUI _points;
		/// <summary>
		/// Set by the purchase listeners to "coin" or "gem", so a test can tell which upgrade flow
		/// SwitchFlowForUpgrade picked.
		/// </summary>
		string _flow;

		public JewelTests() {
			// The IAP groups are cleared so that only
			// LaterRunLoadsTheJewelsGroupAndAppliesTheStoredSelection has a "Jewels" group.
			IAPManager.GetInstance().IAPs.Clear();
			_scene = new GameObject("Jewels");
			_scene.SetActive(false);
			_types = new[] { Type(1), Type(2) };
			_lookup = ScriptableObject.CreateInstance<MarbleLookup>();
			// One entry per type and rarity, six in all, keyed by match id then rarity; type 1 at
			// rarity 2 gives key "12" and the assets "i12", "b12", "g12", "G12" and "sfx12".
			_lookup.iconData = (from t in _types from r in new[] { 0, 1, 2 } let k = "" + t.MatchID + r select new MarbleIconPointsData {
				// Key "21" gets no big sprite, so the fly-in test falls back to the default big
				// icon "B2".
				marbleType = t, bigMarbleType = t.BigMarbletype, marbleRarity = r, marbleSprite = S("i" + k),
				bigMarbleSprite = k == "21" ? null : S("b" + k), gloss = S("g" + k), bigGloss = S("G" + k), matchSfx = "sfx" + k,
				runeName = "rune" + t.MatchID, runeDescription = "about " + t.MatchID }).ToArray();
			_lookup.defaultMappings = _types.Select(t => new DefaultMapping { matchType = t, defaultBigIcon = S("B" + t.MatchID) }).ToArray();
			var upgrades = ScriptableObject.CreateInstance<MarbleUpgradeLookup>();
			upgrades.gemToCoinValue = 20;
			// Every rarity shares one table: copies needed 0, 2, 3, 4 with coin costs -100, 100,
			// 200, 300; for example, a rune at level 1 is shown as needing 3 copies and costing
			// 200.
			upgrades.allMarbleData = new[] { 0, 1, 2 }.Select(r => new MarbleUpgradeData { marbleRarity = r,
				coinMapping = new[] { 0, 2, 3, 4 }.Select(n => new LevelCoinMapping { gemsRequired = n, amount = n * 100 - 100 }).ToArray() }).ToArray();
			var bars = new FillBarMapping { shortFillBar = S("short"), shortLightBar = S("shortLight"), completeFillBar = S("full"), completeLightBar = S("fullLight") };

			_temp = Add<TempJewelSelectionManager>(_scene);
			_temp.marbleReference = _lookup;
			_temp.upgradeReference = upgrades;
			_temp.fillBarData = bars;
			_temp.baseMarbles = _types;

			_jsm = Wire(Add<JewelSelectionManager>(_scene));
			_jsm.marbleReference = _lookup;
			_jsm.upgradeReference = upgrades;
			_jsm.fillBarData = bars;
			_jsm.mainSelectionManager = _temp;
			// The text holds a literal backslash-n and "num"; SelectRuneShowsTheRune expects a
			// real line break and the cost in their place, as in "UP\n200".
			_jsm.baseButtonText = "UP\\nnum";
			// Indexed by rarity, so rarity 2 shows blue.
			_jsm.rarityColors = new[] { Color.red, Color.green, Color.blue };
			_jsm.coinsUtility = Add<CoinsUtility>(_scene);
			_jsm.coinsUtility._onCoinsUpdated = new OnCoinsUpdated();
			_jsm.coinsUtility._onGemsUpdated = new OnCoinsUpdated();
			_jsm.pointsText = Add<TextPulser>(_scene);
			_points = Add<TextMeshProUGUI>(_scene);
			// The pulser writes through its private text field, which is set to _points so that
			// tests can read the pulsed text.
			Host.SetField(_jsm.pointsText, "textMeshPro", _points);
			_jsm.OnAllCoinPurchase.AddListener(() => _flow = "coin");
			_jsm.OnGemAndCoinPurchase.AddListener(() => _flow = "gem");

			// Holders are (type, rarity, typed level): type 1 at rarities 0, 1, 2 and type 2 at
			// rarity 1; the typed level text is what the screen saves.
			_holders = new[] { Holder(1, 0, "3"), Holder(1, 1, "1"), Holder(1, 2, "1"), Holder(2, 1, "2") };
			// Slot 0 is for type 1 and slot 1 is for type 2; both start at rarity 0 with no typed
			// level.
			_selected = new[] { Holder(1, 0, ""), Holder(2, 0, "") };
			_temp.allJewelHolders = _holders;
			_temp.selectedJewels = _selected;

			_jsm.flyInJewel = Wire(Add<JewelHolderUI>(_scene));
			var fly = _jsm.flyInJewel.gameObject.AddComponent<UIPositionTargetCurve>();
			var size = _jsm.flyInJewel.gameObject.AddComponent<SizeCurve>();
			// Both curves run linearly over 0.1 s, so the flight finishes within the frames
			// UsedJewelFliesToItsSlotAndIsEquippedThere runs.
			foreach (GenericCurve curve in new GenericCurve[] { fly, size }) {
				Host.SetField(curve, "_curve", AnimationCurve.Linear(0, 0, 1, 1));
				Host.SetField(curve, "_duration", 0.1f);
			}
			// The flight aims at slot 0, and reaching its end calls OnFinishFlyIn, which equips
			// the flown rune.
			fly.Target = (RectTransform)_selected[0].transform;
			var end = new UnityEvent();
			end.AddListener(_jsm.OnFinishFlyIn);
			Host.SetField(fly, "_onCurveEnd", end);
		}

		/// <summary>
		/// Tests check sprites by name, so each sprite here is only a name.
		/// </summary>
		static Sprite S(string name) { return new Sprite { name = name }; }

		static Marbletype Type(int id) {
			var type = ScriptableObject.CreateInstance<Marbletype>();
			// Match id and match value are both the id; each type also gets its own big type,
			// which receives the big icon, gloss and score.
			Host.SetField(type, "_matchId", id);
			Host.SetField(type, "_matchValue", id);
			Host.SetField(type, "_bigMarbletype", ScriptableObject.CreateInstance<Marbletype>());
			return type;
		}

		static T Add<T>(GameObject parent) where T : Component { return (T)Add(parent, typeof(T)); }

		/// <summary>
		/// Each component gets its own child with a RectTransform under the parent; when a
		/// RectTransform itself is asked for, the existing transform is returned rather than adding
		/// a second one.
		/// </summary>
		static Component Add(GameObject parent, Type type) {
			var go = new GameObject(type.Name);
			go.AddComponent<RectTransform>();
			go.transform.SetParent(parent.transform);
			return type == typeof(RectTransform) ? go.transform : go.AddComponent(type);
		}

		// Each UI part (text, image, input, button, effect, object) the component names gets its own child, as in the scene.
		static T Wire<T>(T c) where T : Component {
			// Only public fields that are still null and whose type is outside Lantevia.Games are
			// filled, so game references such as lookups and managers stay for the test to set;
			// fields of any other kind stay null.
			foreach (var f in typeof(T).GetFields().Where(f => f.GetValue(c) == null && f.FieldType.Namespace != "Lantevia.Games")) {
				if (f.FieldType == typeof(GameObject)) f.SetValue(c, Add(c.gameObject, typeof(RectTransform)).gameObject);
				else if (typeof(Component).IsAssignableFrom(f.FieldType)) f.SetValue(c, Add(c.gameObject, f.FieldType));
				else if (f.FieldType == typeof(UnityEvent)) f.SetValue(c, new UnityEvent());
			}
			return c;
		}

		/// <summary>
		/// The match id is 1-based, so match 2 picks _types[1]; the level string goes into the
		/// holder's input as a player would type it.
		/// </summary>
		JewelHolderUI Holder(int match, int rarity, string level) {
			var holder = Wire(Add<JewelHolderUI>(_scene));
			holder.marbleType = _types[match - 1];
			holder.rarity = rarity;
			holder.levelInput.text = level;
			holder.selectionManager = _jsm;
			return holder;
		}

		/// <summary>
		/// Activating the root and running one frame brings every component up together, as loading
		/// the scene does.
		/// </summary>
		void Begin() {
			_scene.SetActive(true);
			RunFrames(1);
		}

		/// <summary>
		/// For example, Record(1, 1, 1, 5) stores type 1, rarity 1, level 1 with 5 copies under
		/// "1-1-data".
		/// </summary>
		static void Record(int match, int rarity, int level, int owned) {
			var data = new MarbleSaveData { matchId = match, rarity = rarity, currentLevel = level, numberOwned = owned };
			DBManager.SetPlayerData(match + "-" + rarity + "-data", new JSONData(JsonWriter.Serialize(data)));
		}

		static MarbleSaveData Saved(int match, int rarity) {
			return JsonReader.Deserialize<MarbleSaveData>(DBManager.GetPlayerData(match + "-" + rarity + "-data").Value);
		}

		/// <summary>
		/// Copy counts are left out, so "1:0:3" means type 1, rarity 0, level 3.
		/// </summary>
		static string[] Data(IEnumerable<MarbleSaveData> list) {
			return list.Select(d => d.matchId + ":" + d.rarity + ":" + d.currentLevel).ToArray();
		}

		static string[] Data(string json) { return Data(JsonReader.Deserialize<MarbleSaveDataList>(json).allData); }

		/// <summary>
		/// Builds the JSON form of the selection list that the screen reads from PlayerPrefs.
		/// </summary>
		static string Selection(params MarbleSaveData[] list) {
			return JsonWriter.Serialize(new MarbleSaveDataList { allData = list.ToList() });
		}

		/// <summary>
		/// With nothing stored, rarity 0 starts at level 1 and the other rarities at -1, locked;
		/// the 2 types by 3 rarities give six records. The selection takes holder 0's typed "3",
		/// and the locked holder 1 keeps its blocker.
		/// </summary>
		[Fact]
		public void FirstRunSeedsTheSaveDataAndStoresTheTypedSelection() {
			Begin();

			Assert.Equal(1, Saved(1, 0).currentLevel);
			Assert.Equal(-1, Saved(2, 2).currentLevel);
			Assert.Equal(6, Data(ObscuredPrefs.GetString("MarbleSaveData")).Length);
			Assert.Equal(new[] { "1:0:3", "2:0:1" }, Data(PlayerPrefs.GetString("SelectedMarblesData")));
			Assert.Equal("i10", _selected[0].rarityImageNew.sprite.name);
			Assert.Equal("i20", _selected[1].rarityImageNew.sprite.name);
			Assert.False(_holders[0].blocker.activeSelf);
			Assert.True(_holders[1].blocker.activeSelf);
			Assert.Equal("0/3", _holders[0].nextUpgradeCountText.text);
			Assert.Equal("0/2", _holders[1].nextUpgradeCountText.text);
			Assert.Equal("short", _holders[0].baseFill.sprite.name);
			Assert.Empty(Host.Exceptions);
		}

		/// <summary>
		/// Type 1 rarity 1 has 5 copies against the 3 needed, so it shows "5/3" with a full bar;
		/// type 2 at level 3 shows "LEVEL MAX". The list holds only the record named by the
		/// "Jewels" group item "2-1-data". The stored selection fills slot 1 only, and slot 0 keeps
		/// no sprite.
		/// </summary>
		[Fact]
		public void LaterRunLoadsTheJewelsGroupAndAppliesTheStoredSelection() {
			MarbleSaveData.CreateMarbleSaveData(_types);
			Record(1, 1, 1, 5);
			Record(2, 1, 3, 0);
			PlayerPrefs.SetString("SelectedMarblesData", Selection(new MarbleSaveData { matchId = 2, rarity = 1, currentLevel = 3 }));
			var group = new IAPGroup { id = "Jewels" };
			group.items.Add(new IAPObject { id = "2-1-data" });
			IAPManager.GetInstance().IAPs.Add(group);
			Add<SoloRelicSelectManager>(_scene).baseMarbles = _types;
			Begin();

			Assert.Equal("", ObscuredPrefs.GetString("MarbleSaveData"));
			Assert.Equal(new[] { "2:1:3" }, Data(_temp.myMsdList));
			Assert.Equal(1, _selected[1].rarity);
			Assert.Equal("i21", _selected[1].rarityImageNew.sprite.name);
			Assert.Equal("g21", _selected[1].glossImage.sprite.name);
			Assert.Null(_selected[0].rarityImageNew.sprite);
			Assert.Equal("5/3", _holders[1].nextUpgradeCountText.text);
			Assert.Equal("full", _holders[1].baseFill.sprite.name);
			Assert.False(_holders[1].blocker.activeSelf);
			Assert.True(_holders[2].blocker.activeSelf);
			Assert.Equal("LEVEL MAX", _holders[3].nextUpgradeCountText.text);
			Assert.Equal("full", _holders[3].baseFill.sprite.name);
			Assert.Empty(Host.Exceptions);
		}

		[Fact]
		public void SoloRelicSelectManagerSeedsOnAFirstRun() {
			// Here SoloRelicSelectManager seeds the records alone, without the jewel screen, and
			// selects rarity 0 at level 1 for each type.
			new GameObject("Solo").AddComponent<SoloRelicSelectManager>().baseMarbles = _types;
			RunFrames(1);

			Assert.Equal(new[] { "1:0:1", "2:0:1" }, Data(PlayerPrefs.GetString("SelectedMarblesData")));
			Assert.Equal(6, Data(ObscuredPrefs.GetString("MarbleSaveData")).Length);
			Assert.Equal(1, Saved(2, 0).currentLevel);
			Assert.Equal(-1, Saved(1, 1).currentLevel);
		}

		/// <summary>
		/// Holder 1 is type 1 at rarity 1, so using it moves slot 0 to rarity 1. Back then saves
		/// the newly typed level 6 before the menu scene loads.
		/// </summary>
		[Fact]
		public void HolderSwitchesItsSlotAndTheScreenSavesOnTheWayBack() {
			Begin();
			_holders[1].levelInput.text = "5";
			_holders[1].UpdateSelectedJewel();

			Assert.Equal(1, _selected[0].rarity);
			Assert.Equal("i11", _selected[0].rarityImageNew.sprite.name);
			Assert.Equal("g11", _selected[0].glossImage.sprite.name);
			Assert.Equal(new[] { "1:1:5", "2:0:1" }, Data(PlayerPrefs.GetString("SelectedMarblesData")));
			Assert.Contains("1:1:5", Data(ObscuredPrefs.GetString("MarbleSaveData")));

			_holders[1].levelInput.text = "6";
			_temp.OnBackPressed();
			Assert.Equal("1:1:6", Data(PlayerPrefs.GetString("SelectedMarblesData"))[0]);
			Assert.Equal("TempMainMenu", SceneManager.GetActiveScene().name);
		}

		/// <summary>
		/// Holder 0's new "7" is read before holder 2's "x" fails to parse, yet neither stored
		/// string changes, so no write happens before the parse error.
		/// </summary>
		[Fact]
		public void ALevelThatIsNoNumberThrowsBeforeAnythingIsSaved() {
			Begin();
			var stored = PlayerPrefs.GetString("SelectedMarblesData") + ObscuredPrefs.GetString("MarbleSaveData");
			_holders[0].levelInput.text = "7";
			_holders[2].levelInput.text = "x";

			Assert.Throws<FormatException>(() => _temp.UpdateSavedLevels());
			Assert.Equal(stored, PlayerPrefs.GetString("SelectedMarblesData") + ObscuredPrefs.GetString("MarbleSaveData"));
		}

		/// <summary>
		/// "1-1" names type 1 at rarity 1. The first copy unlocks it at level 1, and the second
		/// copy only raises the count to 2.
		/// </summary>
		[Fact]
		public void CheatAddsACopyAndTheFirstCopyUnlocks() {
			Begin();
			var cheat = new GameObject("Cheat").AddComponent<JewelCheatManager>();
			cheat.AddJewel("1-1");
			_holders[1].CheckBlocker();
			Assert.False(_holders[1].blocker.activeSelf);

			cheat.AddJewel("1-1");
			Assert.Equal(2, Saved(1, 1).GetNumberOwned());
			Assert.Equal(1, Saved(1, 1).currentLevel);
		}

		/// <summary>
		/// With a stored selection of type 1 at rarity 2 and level 3, both the small and the big
		/// type get the "12" assets and a score of 15. Without it nothing is set, and type 2, which
		/// is not in the selection, keeps no icon in either case.
		/// </summary>
		[Theory, InlineData(false), InlineData(true)]
		public void InitializeMarbletypesGivesTheSelectedRarityIconsGlossSoundAndScore(bool stored) {
			if (stored) PlayerPrefs.SetString("SelectedMarblesData", Selection(new MarbleSaveData { matchId = 1, rarity = 2, currentLevel = 3 }));
			var fsm = new GameObject("Marbles").AddComponent<PlayMakerFSM>();
			fsm.AddState("Init", new InitializeMarbletypesAction { referenceLookup = _lookup });
			fsm.StartState = "Init";
			RunFrames(1);

			Assert.Equal(stored ? "i12" : null, _types[0].Icon?.name);
			Assert.Equal(stored ? "b12" : null, _types[0].BigMarbletype.Icon?.name);
			Assert.Equal(stored ? 15f : 0f, _types[0].ScoreValue);
			Assert.Equal(stored ? 15f : 0f, _types[0].BigMarbletype.ScoreValue);
			Assert.Equal(stored ? "g12" : null, _types[0].Gloss?.name);
			Assert.Equal(stored ? "G12" : null, _types[0].BigMarbletype.Gloss?.name);
			Assert.Equal(stored ? "sfx12" : null, _types[0].MatchSFX);
			Assert.Equal(stored ? "sfx12" : null, _types[0].BigMarbletype.MatchSFX);
			Assert.Null(_types[1].Icon);
		}

		/// <summary>
		/// The rune name is shown upper-cased and the points are 5 + 2 × rarity, so rarity 2 shows
		/// 9. Three copies meet the 3 needed and 999 coins cover the 200 cost, so the button is on.
		/// </summary>
		[Theory, InlineData(0, "Common"), InlineData(1, "Rare"), InlineData(2, "Legendary")]
		public void SelectRuneShowsTheRune(int rarity, string label) {
			Begin();
			Record(1, rarity, 1, 3);
			DBManager.SetFunds("coins", 999);
			_jsm.SelectRune("1|" + rarity);

			Assert.Equal("RUNE1", _jsm.runeNameText.text);
			Assert.Equal("about 1", _jsm.descriptionText.text);
			Assert.Equal(label, _jsm.rarityText.text);
			Assert.Equal(_jsm.rarityColors[rarity], _jsm.rarityText.color);
			Assert.Equal("<size=100%>" + (5 + 2 * rarity) + "</size>", _points.text);
			Assert.Equal("b1" + rarity, _jsm.jewelBase.sprite.name);
			Assert.Equal("G1" + rarity, _jsm.gloss.sprite.name);
			Assert.Equal("3/3", _jsm.levelText.text);
			Assert.Equal("full", _jsm.levelBar.sprite.name);
			Assert.Equal("UP\n200", _jsm.buttonText.text);
			Assert.True(_jsm.upgradeButton.Interactable);
		}

		[Fact]
		public void ARuneWithoutIconDataLeavesThePanelAsItIs() {
			Begin();
			var shown = _jsm.runeNameText.text;
			Record(9, 0, 1, 1);
			_jsm.SelectRune("9|0");
			Assert.Equal(shown, _jsm.runeNameText.text);
		}

		/// <summary>
		/// The records are type 1 at rarity 1. Case 1: 200 coins pay the 200 cost, giving the coin
		/// flow. Case 2: 150 coins plus 3 gems × 20 = 210, giving the gem flow. Case 3: 2 gems make
		/// 190, which is too little. Case 4: 2 of 3 copies blocks even with funds. Case 5: level 3
		/// is max. Case 6: level -1 is locked, and the button is not checked.
		/// </summary>
		[Theory]
		[InlineData(1, 3, 200, 0, "3/3", "coin")]
		[InlineData(1, 3, 150, 3, "3/3", "gem")]
		[InlineData(1, 3, 150, 2, "3/3", "off")]
		[InlineData(1, 2, 999, 9, "2/3", "off")]
		[InlineData(3, 9, 999, 0, "MAX", "off")]
		[InlineData(-1, 0, 999, 0, "LOCKED", null)]
		public void UpgradeButtonFollowsCopiesAndFunds(int level, int owned, int coins, int gems, string shown, string state) {
			Begin();
			Record(1, 1, level, owned);
			DBManager.SetFunds("coins", coins);
			DBManager.SetFunds("gems", gems);
			_holders[1].SetChosenJewel();

			Assert.Equal(shown, _jsm.levelText.text);
			if (state == null) return;
			Assert.Equal(state != "off", _jsm.upgradeButton.Interactable);
			Assert.Equal(state == "off", _jsm.upgradeButtonBlocker.activeSelf);
			if (state == "off") return;
			_jsm.SwitchFlowForUpgrade();
			Assert.Equal(state, _flow);
		}

		/// <summary>
		/// Level 1 with 4 copies costs 200 and 3 copies. Coins are 150 and 3 gems convert to 60, so
		/// 210 - 200 leaves 10 coins and 0 gems, and 4 - 3 leaves 1 copy. Level 2 then shows "1/4",
		/// and the one copy cannot pay, so the button goes off.
		/// </summary>
		[Fact]
		public void UpgradeConvertsGemsPaysConsumesAndRaisesTheLevel() {
			Begin();
			Record(1, 1, 1, 4);
			DBManager.SetFunds("coins", 150);
			DBManager.SetFunds("gems", 3);
			_jsm.SelectRune(1, 1);
			_jsm.SwitchFlowForUpgrade();
			Assert.Equal("Not enough coins. Convert 3 <sprite=1> to 60 <sprite=0> and upgrade?", _jsm.gemConversionText.text);

			_jsm.UpgradeJewel();
			RunFrames(3);
			Assert.Equal(0, DBManager.GetFunds("gems"));
			Assert.Equal(10, DBManager.GetFunds("coins"));
			Assert.Equal(1, Saved(1, 1).GetNumberOwned());
			Assert.Equal(2, Saved(1, 1).currentLevel);
			Assert.Equal("1/4", _jsm.levelText.text);
			Assert.Equal("<size=100%>9</size>", _points.text);
			Assert.False(_jsm.upgradeButton.Interactable);
			Assert.Equal("1/4", _holders[1].nextUpgradeCountText.text);
			Assert.Empty(Host.Exceptions);
		}

		/// <summary>
		/// Key "21" has no big sprite, so the flying copy shows the default "B2" with the big gloss
		/// "G21". After the flight, slot 1 holds rarity 1 at the level typed into _holders[3], and
		/// the copy ends at local x 9000.
		/// </summary>
		[Fact]
		public void UsedJewelFliesToItsSlotAndIsEquippedThere() {
			Begin();
			_jsm.SelectRune(2, 1);
			_jsm.UseJewel();
			Assert.Equal("B2", _jsm.flyInJewel.rarityImageNew.sprite.name);
			Assert.Equal("G21", _jsm.flyInJewel.glossImage.sprite.name);

			RunFrames(10);
			Assert.Equal(1, _selected[1].rarity);
			Assert.Equal("i21", _selected[1].rarityImageNew.sprite.name);
			Assert.Equal("2:1:2", Data(PlayerPrefs.GetString("SelectedMarblesData"))[1]);
			Assert.True(_jsm.mainEquipSlotVfx.isPlaying);
			Assert.Contains("sfx_button_equip_rune_02", MasterAudio.PlayedSounds);
			Assert.Equal(9000f, _jsm.flyInJewel.transform.localPosition.x);
			Assert.Empty(Host.Exceptions);
		}

		[Fact]
		public void ClickOnTheBlockerRechecksTheButton() {
			Begin();
			Record(1, 1, 1, 3);
			_jsm.SelectRune(1, 1);
			Assert.False(_jsm.upgradeButton.Interactable);

			var blocker = _jsm.upgradeButtonBlocker.AddComponent<UpgradeBlockerBehavior>();
			blocker.jsm = _jsm;
			DBManager.SetFunds("coins", 200);
			blocker.OnPointerClick(new PointerEventData());
			Assert.True(_jsm.upgradeButton.Interactable);
		}

		[Fact]
		public void PointsPulseUpToMaxSizeAndBack() {
			_jsm.pointsText.maxSize = 150;
			Begin();
			_jsm.pointsText.SetTextTo(7);
			_jsm.pointsText.PulseText();
			var shown = new List<string>();
			for (int i = 0; i < 5; i++) {
				RunFrames(1, 0.1f);
				shown.Add(_points.text);
			}

			Assert.Equal(new[] { 125, 150, 125, 100, 100 }.Select(s => "<size=" + s + "%>7</size>"), shown);
		}
	}
}
