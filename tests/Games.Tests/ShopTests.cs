/*
 * Tests the shop and chest pipeline on bare components built in code. It covers the coin and gem
 * wallet and its update events, PlayMaker and NodeCanvas actions that reward or read funds and
 * player data, the weighted gacha roll, shop listing and purchase, the chest-opening sequence and
 * the contents pages. Helpers put each component on its own GameObject and wire UnityEvents that
 * append a name to a shared log, so tests can assert which events fired and in what order. Funds
 * and player data go through DBManager, which the tests seed before acting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Data;
using DarkTonic.MasterAudio;
using DoozyUI;
using Lantevia.Games;
using Lantevia.Games.PlayMakerActions;
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using SIS;
using SimpleJSON;
using Subscription.Serialization.JsonFx;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using XScripts.Events;
using Xunit;

namespace Games.Tests {
	public class ShopTests : EngineTest {
		/// <summary>
		/// Each call makes a fresh GameObject named after the component type, so no two
		/// helper-built components share an object.
		/// </summary>
		static T New<T>() where T : Component { return new GameObject(typeof(T).Name).AddComponent<T>(); }
		static TextMeshProUGUI Tmp(string text = "") { var t = New<TextMeshProUGUI>(); t.text = text; return t; }
		/// <summary>
		/// Raising the event appends name to log. Shop(null) passes a null log, so the listing test
		/// relies on none of these events firing.
		/// </summary>
		static UnityEvent Ev(List<string> log, string name) { var e = new UnityEvent(); e.AddListener(() => log.Add(name)); return e; }

		/// <summary>
		/// The id becomes the first part of every roll key, as 8 in "8-2".
		/// </summary>
		static Marbletype Marble(int id, Sprite sprite = null) {
			var m = ScriptableObject.CreateInstance<Marbletype>();
			Host.SetField(m, "_matchId", id);
			Host.SetField(m, "_sprite", sprite);
			return m;
		}

		// Chest 0 is a one-jewel rarity-0 decoy; chest 1 is the one bought.
		static GachaRoller Roller(int jewels, int[] weights, Marbletype marble) {
			var r = ScriptableObject.CreateInstance<GachaRoller>();
			r.marbleTypes = new[] { marble };
			// Only one marble type is offered, so every key the roller returns starts with that
			// marble's id.
			r.chests = new[] { new ChestContent { jewelCount = 1, rarityWeights = new[] { 1 } }, new ChestContent { jewelCount = jewels, rarityWeights = weights } };
			return r;
		}

		static ShopScreenManager Shop(List<string> log) {
			var s = New<ShopScreenManager>();
			s._shopSettings = ScriptableObject.CreateInstance<ShopSettings>();
			// Item 1 costs 120 gems, and its description holds a literal backslash-n that the
			// listing test expects shown as a real line break.
			s._shopSettings.shopItems = new[] {
				new ShopItemDetails { name = "Wood", price = 100, description = "Small", currency = "coins" },
				new ShopItemDetails { name = "Gold", price = 120, description = "Three jewels\\nOne rare", currency = "gems" } };
			s.OnInsufficientFunds = Ev(log, "insufficient");
			s.OnEnoughFunds = Ev(log, "enough");
			s.OnShowRunes = Ev(log, "runes");
			s.OnChestOpened = Ev(log, "opened");
			s.OnPurchaseComplete = Ev(log, "complete");
			s.descriptionText = Tmp();
			s.purchaseButtonText = Tmp();
			return s;
		}

		[Fact]
		public void WalletSpendsOnlyWhatItHoldsAndRefreshesWhileEnabled() {
			var w = New<CoinsUtility>();
			var coins = new List<int>();
			var gems = new List<int>();
			w._onCoinsUpdated = new OnCoinsUpdated();
			w._onCoinsUpdated.AddListener(coins.Add);
			w._onGemsUpdated = new OnCoinsUpdated();
			w._onGemsUpdated.AddListener(gems.Add);
			DBManager.SetFunds("coins", 10);
			DBManager.SetFunds("gems", 4);

			// Both spends exceed the balance (11 > 10 coins, 5 > 4 gems), so both are refused and
			// neither update event is raised.
			w.UseCoins(11);
			w.UseGems(5);
			Assert.Empty(coins.Concat(gems));
			w.UseCoins(10);
			w.GrantCoins(7);
			// A negative grant is applied as given: 7 - 2 leaves 5 coins, which is also the final
			// stored balance.
			w.GrantCoins(-2);
			w.UseGems(4);
			w.GrantGems(3);
			// The global event re-raises both update events with the current balances (5 coins, 3
			// gems). The broadcast after disabling adds nothing, which gives the trailing 5 and 3
			// in the expected lists.
			XMessaging.BroadcastGlobalEvent("UpdateCurrency");
			w.enabled = false;
			XMessaging.BroadcastGlobalEvent("UpdateCurrency");

			Assert.Equal(new[] { 0, 7, 5, 5 }, coins);
			Assert.Equal(new[] { 0, 3, 3 }, gems);
			Assert.Equal(5, DBManager.GetFunds("coins"));
		}

		[Fact]
		public void WalletActionsRewardModifyAndKeepPlayerData() {
			// The seed makes the 40 rolls repeatable. Both 5 and 6 are expected to appear, so
			// maxRewards is an inclusive bound.
			UnityEngine.Random.InitState(5);
			DBManager.SetFunds("gems", 100);
			DBManager.SetFunds("coins", 10);
			var reward = new DBManagerSetFundsAction { currencyName = "gems", minRewards = 5, maxRewards = 6 };
			var got = new List<int>();
			for (int i = 0; i < 40; i++) {
				reward.OnEnter();
				// The message is the amount followed by a sprite tag, and removing the tag leaves
				// the number to parse.
				got.Add(int.Parse(reward.coinRewardMessage.Value.Replace("   <sprite=0>", "")));
			}
			Assert.Equal(new[] { 5, 6 }, got.Distinct().OrderBy(n => n));
			// Every one of the 40 rewards is added to the gem balance.
			Assert.Equal(100 + got.Sum(), DBManager.GetFunds("gems"));

			var key = ScriptableObject.CreateInstance<StringVariable>();
			key.Value = "Chests Opened";
			var read = new GetPlayerDataIntAction { dbKey = key };
			var fsm = New<PlayMakerFSM>();
			// One state runs three actions in order: save 7 under the key, read it back, then add
			// -4 coins (10 to 6).
			fsm.AddState("Save", new SetPlayerDataIntAction { dbKey = key, value = 7 }, read, new ModifyCoinsAction { _amount = -4 });
			fsm.StartState = "Save";
			// One frame enters the start state so that its actions run.
			RunFrames(1);
			// The NodeCanvas task reads the same key outside the FSM and also gets 7.
			var task = new GetPlayerData { dbKey = key, saveAs = new BBParameter<int>() };
			task.Execute(fsm);

			Assert.Equal(7, read.saveAs.Value);
			Assert.Equal(7, task.saveAs.value);
			Assert.Equal(6, DBManager.GetFunds("coins"));
		}

		[Fact]
		public void RollDrawsRaritiesByTheChestsWeights() {
			// The weights are 1:0:3, so about 300 of the 400 jewels should be rarity 2. The 260 to
			// 340 range allows for sampling spread.
			UnityEngine.Random.InitState(1);
			var roll = Roller(400, new[] { 1, 0, 3 }, Marble(8)).RollChestContent(1);
			// Keys are marble id and rarity. Zero weight means rarity 1 never appears.
			Assert.Equal(new[] { "8-0", "8-2" }, roll.Keys.OrderBy(k => k));
			Assert.Equal(400, roll.Values.Sum());
			Assert.InRange(roll["8-2"], 260, 340);
		}

		[Fact]
		public void ShopListsChestsAndDescribesTheChosenOne() {
			var s = Shop(null);
			// Each price text starts with the placeholder num, which InitItems replaces: "num
			// Gems" becomes "120 Gems".
			s.itemGroups = new[] { "num Coins", "num Gems" }.Select(p => new ShopDisplayGroup { itemTitle = Tmp(), itemPrice = Tmp(p) }).ToArray();
			s.InitItems();
			// Choosing item 1 should fill the description with a real newline and set the button
			// to sprite index 1 with the price.
			s.UpdateDescription(1);

			Assert.Equal(new[] { "Wood", "Gold" }, s.itemGroups.Select(g => g.itemTitle.text));
			Assert.Equal(new[] { "100 Coins", "120 Gems" }, s.itemGroups.Select(g => g.itemPrice.text));
			Assert.Equal("Three jewels\nOne rare", s.descriptionText.text);
			Assert.Equal("<sprite index=1> 120", s.purchaseButtonText.text);
		}

		[Theory]
		[InlineData(119, "insufficient")]
		[InlineData(120, "enough")]
		public void PurchaseChestChecksTheChestsCurrencyAndChargesNothing(int gems, string raised) {
			var log = new List<string>();
			var s = Shop(log);
			DBManager.SetFunds("gems", gems);
			// With 1000 coins, the 119 case fails only because the check uses the chest's gem
			// currency.
			DBManager.SetFunds("coins", 1000);
			s.UpdateDescription(1);
			s.PurchaseChest();

			Assert.Equal(new[] { raised }, log);
			Assert.Equal(gems, DBManager.GetFunds("gems"));
			Assert.Equal(1000, DBManager.GetFunds("coins"));
		}

		[Fact]
		public void ProcessPurchaseChargesRollsAndSavesTheChest() {
			var log = new List<string>();
			var s = Shop(log);
			var marble = Marble(2);
			// Weights { 0, 0, 1 } put all 3 jewels at rarity 2, so the single id is 2-2.
			s.roller = Roller(3, new[] { 0, 0, 1 }, marble);
			// Creates the per-rarity save records, such as 2-2-data, that the purchase updates and
			// the asserts read back.
			MarbleSaveData.CreateMarbleSaveData(new[] { marble });
			DBManager.SetFunds("gems", 240);
			ShopItemDetails bought = null;
			int spent = 0;
			Action<ShopItemDetails> onPurchase = d => bought = d;
			Action<int> onSpent = n => spent += n;
			// The static events are unsubscribed in finally, so a throwing call cannot leave
			// handlers behind for later tests.
			ShopScreenManager.OnPurchase += onPurchase;
			ShopScreenManager.OnGemsSpent += onSpent;
			try {
				s.PurchaseChest(1);
				// Two purchases at 120 gems each use up all 240. The first comes from
				// PurchaseChest(1), which logs enough, and each ProcessPurchase logs runes and
				// reports 120 spent.
				s.ProcessPurchase();
				s.ProcessPurchase();
			} finally {
				ShopScreenManager.OnPurchase -= onPurchase;
				ShopScreenManager.OnGemsSpent -= onSpent;
			}

			Assert.Equal(0, DBManager.GetFunds("gems"));
			// Saved Items holds only the latest chest (count 3), while the 2-2 record accumulates
			// both rolls to 6.
			var group = JsonReader.Deserialize<BoughtGroup>(DBManager.GetPlayerData("Saved Items").Value);
			Assert.Equal("2-2", Assert.Single(group.items).id);
			Assert.Equal(3, group.items[0].count);
			var record = JsonReader.Deserialize<MarbleSaveData>(DBManager.GetPlayerData("2-2-data").Value);
			Assert.Equal(6, record.GetNumberOwned());
			Assert.Equal(1, record.currentLevel);
			Assert.Equal(new[] { "enough", "runes", "runes" }, log);
			Assert.Same(s._shopSettings.shopItems[1], bought);
			Assert.Equal(240, spent);
			Assert.Contains("Get Mystery Box", MasterAudio.PlayedSounds);
		}

		[Fact]
		public void ShowRuneResultOpensTheChosenChestAndShowUIFinishes() {
			var log = new List<string>();
			var s = Shop(log);
			s.chestTransforms = new[] { new GameObject("a").transform, new GameObject("b").transform };
			s.chestTransforms[1].position = new Vector3(3, 4, 0);
			s.chestAnimations = new[] { New<Animator>(), New<Animator>() };
			var opener = s.chestOpener = New<ChestOpenController>();
			opener.chestImages = new[] { New<ChestImage>(), New<ChestImage>() };
			var vfx = opener.vfxSequencer = New<FSMOwner>();
			foreach (var state in new[] { "Initial", "Opening", "Opened" }) vfx.AddState(state);
			vfx.AddTransition("Initial", "Animate", "Opening");
			// The VFX machine starts in Opened, and only Initial has the Animate transition to
			// Opening.
			vfx.TriggerState("Opened");
			var hook = New<GachaAnimHook>();
			hook.shopManager = s;
			UIManager.ShowUiElement("All", "Main Menu");
			DBManager.SetFunds("gems", 500);
			s.PurchaseChest(1);

			// ShowRuneResult immediately moves chest 1's animator to that chest's transform and
			// hides Main Menu.
			s.ShowRuneResult();
			Assert.Equal(new Vector3(3, 4, 0), s.chestAnimations[1].transform.position);
			Assert.False(UIManager.IsVisible("All", "Main Menu"));
			// After 0.4 s the VFX machine has not changed. By 0.6 s chest 1's image is in place
			// and the machine is in Opening, so opening begins after a delay between 0.4 and 0.6
			// s.
			RunFrames(2, 0.2f);
			Assert.Equal("Opened", vfx.ActiveStateName);
			RunFrames(1, 0.2f);
			Assert.Equal(new Vector3(3, 4, 0), opener.chestImages[1].transform.position);
			Assert.Equal("Opening", vfx.ActiveStateName);

			hook.AnimationEnd();
			s.ShowUI();
			Assert.True(UIManager.IsVisible("All", "Main Menu"));
			// After AnimationEnd and ShowUI, opened is logged within two 0.2 s frames, and
			// complete appears only on the third.
			RunFrames(2, 0.2f);
			Assert.Equal(new[] { "enough", "opened" }, log);
			RunFrames(1, 0.2f);
			Assert.Equal(new[] { "enough", "opened", "complete" }, log);
			Assert.Empty(Host.Exceptions);
		}

		[Fact]
		public void RollChestFillsOneSlotPerRolledJewel() {
			Sprite icon = new Sprite(), rare = new Sprite();
			var marble = Marble(2, icon);
			var lookup = ScriptableObject.CreateInstance<MarbleLookup>();
			// The lookup maps this marble at rarity 1 to the rare sprite, and weights { 0, 1 }
			// make every jewel rarity 1.
			lookup.iconData = new[] { new MarbleIconPointsData { marbleType = marble, marbleRarity = 1, marbleSprite = rare } };
			var m = New<TestGachaRollManager>();
			m.roller = Roller(2, new[] { 0, 1 }, marble);
			m.marbleReference = lookup;
			m.rolledJewels = Enumerable.Range(0, 3).Select(i => {
				var h = New<JewelHolderUI>();
				h.jewelImage = New<Image>();
				h.rarityImageNew = New<Image>();
				return h;
			}).ToArray();
			RunFrames(1);
			// Slot 2 gets a sprite beforehand. Only 2 jewels roll, and the expected null shows
			// that unused slots are cleared rather than left as they were.
			m.rolledJewels[2].jewelImage.sprite = new Sprite();
			m.RollChest(1);

			Assert.Equal(new[] { icon, icon, null }, m.rolledJewels.Select(h => h.jewelImage.sprite));
			Assert.Equal(new[] { rare, rare, null }, m.rolledJewels.Select(h => h.rarityImageNew.sprite));
		}

		static ChestImage Chest() {
			var c = New<ChestImage>();
			c.baseImages = new[] { New<Image>() };
			c.whiteImage = New<Image>();
			c.destroyedImages = new[] { New<Image>() };
			// The white and destroyed overlays start fully transparent, so each fade is measured
			// from alpha 0.
			c.whiteImage.color = c.destroyedImages[0].color = new Color(1, 1, 1, 0);
			c.gachaExplodeVfxs = new[] { New<ParticleSystem>() };
			return c;
		}

		[Fact]
		public void ChestOpenControllerPlaysTheChosenChest() {
			var log = new List<string>();
			var chests = new[] { Chest(), Chest() };
			var c = chests[1];
			c.OnWhiteDone = Ev(log, "white");
			c.OnFadeDone = Ev(log, "faded");
			var o = New<ChestOpenController>();
			o.chestImages = chests;
			o.screenWhitener = New<Image>();
			o.explosionColors = new[] { Color.blue, Color.red };

			o.SetChestAssets(1, new Vector3(1, 2, 0));
			Assert.Equal(new Vector3(1, 2, 0), c.transform.position);
			o.CallChangeToWhite();
			// The white fade reaches 0.5 after 0.25 s, so it lasts 0.5 s. OnWhiteDone fires only
			// once alpha hits 1.
			RunFrames(1, 0.25f);
			Assert.Equal(0.5f, c.whiteImage.color.a, 3);
			Assert.Empty(log);
			RunFrames(2, 0.25f);
			Assert.Equal(1f, c.whiteImage.color.a);
			Assert.Equal(new[] { "white" }, log);

			// The flash uses explosionColors[1] (red) at full alpha. Within 0.1 s it has faded to
			// transparent and the image is disabled.
			o.ScreenWhite();
			Assert.Equal(new Color(1, 0, 0, 1), o.screenWhitener.color);
			Assert.True(o.screenWhitener.enabled);
			RunFrames(1, 0.1f);
			Assert.Equal(new Color(1, 0, 0, 0), o.screenWhitener.color);
			Assert.False(o.screenWhitener.enabled);

			// Only the chosen chest's particles play.
			o.CallGachaExplode();
			Assert.True(c.gachaExplodeVfxs[0].isPlaying);
			Assert.False(chests[0].gachaExplodeVfxs[0].isPlaying);
			// Shows the destroyed overlay, clears the white layer and hides the base image.
			o.CallForDestroyedImages();
			Assert.Equal(1f, c.destroyedImages[0].color.a);
			Assert.Equal(0f, c.whiteImage.color.a);
			Assert.False(c.baseImages[0].enabled);
			o.CallFadeOut();
			// Fade-out reaches 0 within 0.75 s and then raises OnFadeDone.
			RunFrames(3, 0.25f);
			Assert.Equal(0f, c.destroyedImages[0].color.a);
			Assert.Equal(new[] { "white", "faded" }, log);

			// Reset moves the chest to (9999, 9999), restores the base image and stops the
			// particles.
			o.JettisonChestAndReset();
			Assert.Equal(new Vector3(9999, 9999, 0), c.transform.position);
			Assert.True(c.baseImages[0].enabled);
			Assert.False(c.gachaExplodeVfxs[0].isPlaying);
		}

		[Fact]
		public void ContentsDisplayShowsOnePagePerJewelThenFinishes() {
			var marbles = new[] { Marble(2), Marble(4) };
			MarbleSaveData.CreateMarbleSaveData(marbles);
			var ids = new[] { "2-0", "4-1", "2-2" };
			var counts = new[] { 2, 5, 1 };
			var group = new BoughtGroup { items = new List<BoughtItem>() };
			var d = New<ContentsDisplay>();
			d._marbleLookup = ScriptableObject.CreateInstance<MarbleLookup>();
			d._marbleLookup.iconData = new MarbleIconPointsData[3];
			d.displays = new GachaDisplayGroup[3];
			for (int i = 0; i < 3; i++) {
				// Gives each rune its owned count and lists it in the bought group saved below.
				JsonReader.Deserialize<MarbleSaveData>(DBManager.GetPlayerData(ids[i] + "-data").Value).AddToInventory(counts[i]);
				group.items.Add(new BoughtItem { id = ids[i], count = counts[i] });
				d._marbleLookup.iconData[i] = new MarbleIconPointsData { marbleType = marbles[i % 2], marbleRarity = i, bigMarbleSprite = new Sprite(), bigGloss = new Sprite(), runeName = "Rune" + i };
				d.displays[i] = new GachaDisplayGroup { rune = New<Image>(), gloss = New<Image>(), runeName = Tmp(), runeRarity = Tmp(), countText = Tmp(), fillBarText = Tmp(), fillBar = New<Image>(), fillLightBar = New<Image>() };
			}
			// ShowJewels reads this group, so display i shows jewel i.
			DBManager.SetPlayerData("Saved Items", new JSONData(JsonWriter.Serialize(group)));
			d._upgradeLookup = ScriptableObject.CreateInstance<MarbleUpgradeLookup>();
			d._upgradeLookup.allMarbleData = new[] { new[] { 1, 3, 4 }, new[] { 1, 3, 5 }, new[] { 1, 3 } }.Select((g, r) => new MarbleUpgradeData {
				marbleRarity = r, coinMapping = g.Select(n => new LevelCoinMapping { gemsRequired = n }).ToArray() }).ToArray();
			d.rarityDecors = new[] { "Common", "Rare", "Legendary" }.Select((n, r) => new GachaRarityReferences { rarityString = n, rarityColor = new Color(r, 1, 0, 1) }).ToArray();
			Sprite shortBar = new Sprite(), shortLight = new Sprite(), fullBar = new Sprite(), fullLight = new Sprite();
			d.fillBarData = new FillBarMapping { shortFillBar = shortBar, shortLightBar = shortLight, completeFillBar = fullBar, completeLightBar = fullLight };
			d.elementNames = new[] { "P1", "P2", "P3" };
			d.mainMenuFsm = New<FSMOwner>();
			UIManager.ShowUiElement("Chest Contents", "Main Menu");

			d.ShowJewels();
			for (int i = 0; i < 3; i++) {
				var g = d.displays[i];
				Assert.Same(d._marbleLookup.iconData[i].bigMarbleSprite, g.rune.sprite);
				Assert.Same(d._marbleLookup.iconData[i].bigGloss, g.gloss.sprite);
				Assert.Equal("Rune" + i, g.runeName.text);
				Assert.Equal(d.rarityDecors[i].rarityString, g.runeRarity.text);
				Assert.Equal(d.rarityDecors[i].rarityColor, g.runeRarity.color);
				Assert.Equal("x" + counts[i], g.countText.text);
			}
			// Each row's target here is the third gemsRequired entry of its rarity (4, then 5).
			// Rarity 2 has only two entries, so its row reads LEVEL MAX with a full bar. 2 of 4
			// gives 0.5 with the short sprites, and 5 of 5 is full with the complete sprites.
			Assert.Equal(new[] { "2/4", "5/5", "LEVEL MAX" }, d.displays.Select(g => g.fillBarText.text));
			Assert.Equal(new[] { 0.5f, 1f, 1f }, d.displays.Select(g => g.fillLightBar.fillAmount));
			Assert.Equal(new[] { shortBar, fullBar, fullBar }, d.displays.Select(g => g.fillBar.sprite));
			Assert.Equal(new[] { shortLight, fullLight, fullLight }, d.displays.Select(g => g.fillLightBar.sprite));

			var pages = new List<string>();
			// ShowJewels leaves P1 showing, and each ChangePage shows the next page alone. After
			// the third call every page and Chest Contents are hidden, and Show Finished is sent
			// once.
			for (int i = 0; i < 3; i++) {
				pages.Add(string.Join(",", d.elementNames.Where(n => UIManager.IsVisible(n, "Main Menu"))) + ":" + d.mainMenuFsm.ReceivedEvents.Count);
				d.ChangePage();
			}
			Assert.Equal(new[] { "P1:0", "P2:0", "P3:0" }, pages);
			Assert.DoesNotContain(d.elementNames, n => UIManager.IsVisible(n, "Main Menu"));
			Assert.False(UIManager.IsVisible("Chest Contents", "Main Menu"));
			Assert.Equal(new[] { "Show Finished" }, d.mainMenuFsm.ReceivedEvents);
		}
	}
}
