/*
 * Holds the MenuTest base, which builds inactive components, sets private fields by name and
 * records events, together with the page-deck tests built on it. A Deck wires scroll rect, snap,
 * page cards and size holder into a PageDeck and logs which pages it enters. The tests check
 * snapping, the focus looks, relic selection and its stored pref, page dots, distance scaling and
 * radio-like navigation buttons. With three pages, scroll positions 0, 0.5 and 1 stand for pages
 * 0, 1 and 2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Lantevia.Games;
using Lantevia.Games.UI.Pages;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

namespace Games.Tests {
	public abstract class MenuTest : EngineTest {
		// An inactive object with the component, to fill and switch on as a scene does.
		protected static T Add<T>(string name = "o") where T : Component {
			var g = new GameObject(name);
			g.SetActive(false);
			return g.AddComponent<T>();
		}

		/// <summary>
		/// Fields come in pairs of name then value, for example Set(x, "_slider", s).
		/// </summary>
		protected static T Set<T>(T target, params object[] fields) {
			for (int i = 0; i < fields.Length; i += 2) Host.SetField(target, (string)fields[i], fields[i + 1]);
			return target;
		}

		protected static void On(params Component[] cs) { foreach (var c in cs) c.gameObject.SetActive(true); }

		/// <summary>
		/// The returned list grows with every value the event raises, in order.
		/// </summary>
		protected static List<T> Rec<T>(UnityEvent<T> e) { var l = new List<T>(); e.AddListener(l.Add); return l; }

		/// <summary>
		/// One frame runs so that the key press is handled before the caller checks.
		/// </summary>
		protected static void Escape() { Host.PressKey(KeyCode.Escape); RunFrames(1); }
	}

	public class PageTests : MenuTest {
		const string Key = RelicSelectionManager.RelicSelectedPrefKey;

		/// <summary>
		/// Builds n pages in a 10-wide holder; the size formatter scales width by 0.8 with spacing
		/// 0.5, which gives a page distance of 9. The cards are switched on before the deck, and
		/// two frames settle the start-up.
		/// </summary>
		class Deck {
			public PageDeck Pages; public ScrollRect Scroll; public PageSizeHolder Holder;
			public GameObject[] Looks; public List<int> Entered, Later;

			public Deck(int n) {
				Scroll = Add<ScrollRect>();
				var snap = Set(Add<ScrollSnap>(), "_scrollRect", Scroll);
				var cards = new PageCard[n];
				Looks = new GameObject[n];
				for (int i = 0; i < n; i++) cards[i] = Set(Add<PageCard>(), "_focusedLook", Looks[i] = new GameObject(), "_unfocusedLook", new GameObject());
				Holder = Set(Add<PageSizeHolder>(), "pageSizeFormatter", Set(ScriptableObject.CreateInstance<PageSizeFormatter>(), "_widthScale", .8f, "_spacing", .5f));
				var rt = (RectTransform)Holder.transform;
				rt.sizeDelta = new Vector2(10, 10);
				rt.position = new Vector3(20, 0, 0);
				UnityEvents.I entered = new UnityEvents.I(), later = new UnityEvents.I();
				Entered = Rec(entered); Later = Rec(later);
				Pages = Set(Add<PageDeck>(), "pageCards", cards, "scrollSnap", snap, "pageSizeHolder", Holder, "onPageEntered", entered, "subsequentPageEnter", later);
				On(cards);
				On(Scroll, snap, Holder, Pages);
				RunFrames(2);
			}

			/// <summary>
			/// A page counts as focused when its focused look is active.
			/// </summary>
			public bool Focused(int i) => Looks[i].activeSelf;
		}

		static RelicSelectionManager Relics() {
			var m = new GameObject().AddComponent<RelicSelectionManager>();
			m.settings = ScriptableObject.CreateInstance<RelicSelectionSettings>();
			// The escaped "\\n" in each description is expected back as a real line break.
			m.settings.relicDescriptions = new[] { "First", "Fire\\nburns", "Ice\\nfreezes" }.Select(t => Set(new RelicDescription(), "description", t)).ToArray();
			m.descriptionText = Add<TextMeshProUGUI>();
			m.blocker = Add<Image>();
			return m;
		}

		[Fact]
		public void RelicPagesShowTheStoredRelic() {
			var d = new Deck(3);
			var m = Relics();
			m.controller = d.Pages;
			m.OnShowPages();
			Assert.Equal(0, PlayerPrefs.GetInt(Key, -1));
			Assert.Equal("First", m.descriptionText.text);
			m.SetActiveRelic(2);
			Assert.Equal("Ice\nfreezes", m.descriptionText.text);
			m.OnShowPages();
			Assert.Equal(1f, d.Scroll.horizontalNormalizedPosition);
			Assert.True(d.Focused(2));
			m.HideBlocker();
			Assert.False(m.blocker.enabled);
			m.ShowBlocker();
			Assert.True(m.blocker.enabled);
		}

		[Theory, InlineData(true), InlineData(false)]
		public void RelicDisplayTakesTheEnteringRelic(bool withManager) {
			var m = Relics();
			var u = Add<RelicDisplayUtility>();
			u.relicSelectManager = m;
			u.triggerCollider = u.gameObject.AddComponent<Collider2D>();
			if (withManager) u.manager = new GameObject().AddComponent<TempMainMenuManager>();
			On(u);
			if (withManager) Assert.True(u.manager.RelicShown);
			var relic = new GameObject(" 1 ").AddComponent<Collider2D>();
			u.SendMessage("OnTriggerEnter2D", relic);
			Assert.False(PlayerPrefs.HasKey(Key));
			u.ActivateRelicUtility();
			u.SendMessage("OnTriggerEnter2D", relic);
			Assert.Equal(1, PlayerPrefs.GetInt(Key));
			Assert.Equal("Fire\nburns", m.descriptionText.text);
			u.DisableTrigger();
			bool off = !u.triggerCollider.enabled;
			u.EnableTrigger();
			Assert.True(off && u.triggerCollider.enabled);
		}

		[Fact]
		public void PageDeckSnapsAndMovesFocus() {
			var d = new Deck(3);
			Assert.Equal(new[] { 0 }, d.Entered);
			d.Pages.subsequentPageEnterEnabled = true;
			d.Pages.SetPage(2);
			Assert.Equal(1f, d.Scroll.horizontalNormalizedPosition);
			Assert.Equal((false, true), (d.Focused(0), d.Focused(2)));
			Assert.Equal(new[] { 0, 2 }, d.Entered);
			Assert.Equal(new[] { 2 }, d.Later);
		}

		[Fact]
		public void CalculatePageFocusesNearestOnChange() {
			var d = new Deck(3);
			d.Pages.CalculatePage(.3f);
			d.Pages.CalculatePage(.7f);
			d.Pages.CalculatePage(new Vector2(5f, 0));
			Assert.Equal(new[] { 0, 1, 2 }, d.Entered);
			Assert.Empty(d.Later);
			Assert.Equal((false, true), (d.Focused(1), d.Focused(2)));
		}

		[Fact]
		public void PageSizeHolderMeasuresThePage() {
			var d = new Deck(2);
			Assert.Equal(9f, d.Holder.PageDistance, 3);
			((RectTransform)d.Holder.transform).sizeDelta = new Vector2(20, 10);
			d.Pages.EnableDeck();
			Assert.Equal(18f, d.Holder.PageDistance, 3);
		}

		/// <summary>
		/// PageDotStatus is a private nested type, so it is built by reflection and filled by field
		/// name.
		/// </summary>
		static object Look(Sprite s, Color c) {
			return Set(Activator.CreateInstance(typeof(PageDot).GetNestedType("PageDotStatus", BindingFlags.NonPublic)), "sprite", s, "color", c);
		}

		[Fact]
		public void PageDotsFollowTheScroll() {
			Sprite on = new Sprite(), off = new Sprite();
			var prefab = new GameObject().AddComponent<PageDot>();
			Set(prefab, "image", prefab.gameObject.AddComponent<Image>(), "focusedSprite", Look(on, Color.red), "unfocusedSprite", Look(off, Color.white));
			var layout = Add<HorizontalLayoutGroup>();
			var entered = new UnityEvents.I();
			var pages = Rec(entered);
			var dots = Set(Add<PageDotHandler>(), "layoutGroup", layout, "pageDotPrefab", prefab, "pages", 3, "onPageEntered", entered);
			var scroll = Add<ScrollRect>();
			var feed = Set(Add<ScrollRectEventHandler>(), "_scrollRect", scroll);
			feed.OnScroll = new UnityEvents.F();
			feed.OnScroll.AddListener(dots.UpdatePage);
			var raised = Rec(feed.OnScroll);
			On(layout, dots, scroll, feed);
			RunFrames(1);
			var images = layout.GetComponentsInChildren<Image>(true);
			Assert.Equal((on, Color.red), (images[0].overrideSprite, images[0].color));
			Assert.Equal(new[] { 0 }, pages);
			scroll.horizontalNormalizedPosition = .8f;
			RunFrames(2);
			Assert.Equal((off, Color.white, on), (images[0].overrideSprite, images[0].color, images[2].overrideSprite));
			Assert.Equal(new[] { 0, 2 }, pages);
			Assert.Equal(new[] { 0, .8f, .8f }, raised);
		}

		[Fact]
		public void DistanceScalerShrinksFarTargets() {
			var focus = new GameObject().AddComponent<RectTransform>();
			focus.sizeDelta = new Vector2(500, 100);
			var target = new GameObject().AddComponent<RectTransform>();
			var s = Set(Add<RectTransformDistanceScaler>(), "target", target, "focus", focus, "anchor", new GameObject().AddComponent<RectTransform>(),
				"minScale", new Data.FloatReference(.5f), "maxScale", new Data.FloatReference(1f));
			On(s);
			target.position = new Vector3(2.5f, 0, 0);
			RunFrames(1);
			Assert.Equal(.75f, target.localScale.x, 3);
			target.position = new Vector3(-20, 0, 0);
			RunFrames(1);
			Assert.Equal(.5f, target.localScale.y, 3);
		}

		[Fact]
		public void NavigationButtonsActAsRadio() {
			var log = new List<string>();
			NavigationButtonHelper Nav(string n, bool first) {
				var sel = new UnityEvent();
				sel.AddListener(() => log.Add(n + "+"));
				var des = new UnityEvent();
				des.AddListener(() => log.Add(n + "-"));
				var h = Set(Add<NavigationButtonHelper>(), "onSelect", sel, "onDeselect", des, "selectedOnStart", first);
				On(h);
				return h;
			}
			Nav("a", true);
			var b = Nav("b", false);
			var c = Nav("c", false);
			RunFrames(1);
			b.Select();
			b.Select();
			c.Select();
			Assert.Equal(new[] { "a+", "a-", "b+", "b-", "c+" }, log);
		}
	}
}
