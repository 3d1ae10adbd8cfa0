/*
 * Tests the relic feature by building a round around a RelicManager, its meter and five relics,
 * then driving it and checking meter fill, round locking and each relic's power. Build stores the
 * chosen index in PlayerPrefs and wires everything on an inactive object, so every field is in
 * place before the components wake. Tests then set relic-specific fields and usually call
 * RelicAnimationEnd to fire the power. Listeners added in Build keep the last meter value in
 * charge and count completions in completes. Every test resets the static
 * RelicManager.isRelicStillActive flag through the constructor.
 */
using System.Linq;
using Data;
using DG.Tweening;
using DoozyUI;
using Example;
using Lantevia.Games;
using NodeCanvas.StateMachines;
using PathologicalGames;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using XScripts.Events;
using Xunit;

namespace Games.Tests {
	public class RelicTests : EngineTest {
		Round round;
		RelicManager manager;
		RelicSettings settings;
		Image fill;
		GameObject blocker;
		IntVariable matchValue;
		ChainHighlightHandler highlight;
		/// <summary>
		/// The last value sent through _onMeterValueUpdated, recorded by a listener added in Build.
		/// </summary>
		float charge;
		/// <summary>
		/// How many times _onMeterComplete has fired in this test.
		/// </summary>
		int completes;

		public RelicTests() {
			// xUnit creates a new instance for each test, so resetting the static flag here stops
			// a relic left active by one test from carrying into the next.
			RelicManager.isRelicStillActive = false;
		}

		/// <summary>A round with the relic manager, its meter and the five relics; the relic at index is chosen under key.</summary>
		T Build<T>(int index, string key = RelicSelectionManager.RelicSelectedPrefKey) where T : Relic {
			// The chosen index is stored under key before the manager's object is activated near
			// the end of this method.
			PlayerPrefs.SetInt(key, index);
			round = Round.Build();
			var go = new GameObject("Relics");
			// Components added to an inactive object do not wake until it is activated at the end
			// of Build, so all the fields below are set first.
			go.SetActive(false);
			settings = ScriptableObject.CreateInstance<RelicSettings>();
			// Meter counts follow the order of the relics array, from bow at 2 to shield at 6, so
			// one charge fills 1/count of the meter (bow: 1/2).
			settings.bowFullMeterCount = 2;
			settings.arnisFullMeterCount = 3;
			settings.axeFullMeterCount = 4;
			settings.swordFullMeterCount = 5;
			settings.shieldFullMeterCount = 6;
			manager = go.AddComponent<RelicManager>();
			var relics = new Relic[] { go.AddComponent<ArcheryRelic>(), go.AddComponent<ArnisRelic>(), go.AddComponent<AxeRelic>(), go.AddComponent<SwordRelic>(), go.AddComponent<ShieldRelic>() };
			foreach (var r in relics) {
				r.manager = manager;
				r._gameTimer = round.Timer;
			}
			// Only the bow relic gets a shuffle manager and the match value, and matchValue is
			// kept so tests can set it later.
			Host.SetField(relics[0], "shuffleManager", go.AddComponent<ShuffleManager>());
			Host.SetField(relics[0], "marbleMatchValue", matchValue = ScriptableObject.CreateInstance<IntVariable>());
			highlight = go.AddComponent<ChainHighlightHandler>();
			var names = new[] { "Bow", "Arnis", "Axe", "Sword", "Shield" };
			manager.relicSelectionSettings = ScriptableObject.CreateInstance<RelicSelectionSettings>();
			// Descriptions follow the relics' order, so index 2 yields the name "Axe".
			manager.relicSelectionSettings.relicDescriptions = names.Select(n => {
				var d = new RelicDescription();
				Host.SetField(d, "name", n);
				return d;
			}).ToArray();
			manager.allRelics = relics;
			manager.relicSfxList = names.Select(n => n + ".wav").ToArray();
			manager.relicKey = new StringReference(key);
			manager._relicSettings = settings;
			manager.activateRelicButton = go.AddComponent<UIButton>();
			manager.allButtonGraphics = new Graphic[] { Ui<Image>() };
			manager.relicFullImage = Ui<Image>();
			manager.relicBgImage = Ui<Image>();
			manager.shapeClearerGroups = new Transform[0];
			manager.relicBase = go.transform;
			// The blocker starts hidden so tests can tell when using the relic shows it.
			manager.blocker = blocker = new GameObject("Blocker");
			blocker.SetActive(false);
			manager._onMeterValueUpdated = new OnMeterValueUpdated();
			manager._onMeterComplete = new OnMeterComplete();
			manager._onRelicActivate = new OnRelicActivate();
			var meter = go.AddComponent<RelicMeter>();
			meter.meterFill = fill = Ui<Image>();
			fill.fillAmount = 0;
			meter._gameTimer = round.Timer;
			meter.incrementSpeed = 1;
			// The real meter fills the image while the two lambdas record the value and the
			// completions for assertions.
			manager._onMeterValueUpdated.AddListener(meter.FillMeter);
			manager._onMeterValueUpdated.AddListener(v => charge = v);
			manager._onMeterComplete.AddListener(() => completes++);
			go.SetActive(true);
			round.Start();
			// Two frames run so each test begins after the round's first frames have played.
			round.RunFrames(2);
			// The cast must match the relic at index; for example Build<AxeRelic>(0) throws
			// InvalidCastException.
			return (T)relics[index];
		}

		/// <summary>
		/// Each component gets its own new GameObject, named after the component's type.
		/// </summary>
		static T Ui<T>() where T : Component { return new GameObject(typeof(T).Name).AddComponent<T>(); }
		/// <summary>
		/// Counts how often the named event reached the PlayMakerFSM under the marble, so a test
		/// can require an event exactly once.
		/// </summary>
		static int Got(Component marble, string e) { return marble.GetComponentInChildren<PlayMakerFSM>().ReceivedEvents.Count(x => x == e); }
		/// <summary>
		/// Simulates a 2D trigger entry by sending the message directly with the other object's
		/// collider.
		/// </summary>
		static void Touch(Component c, Component other) { c.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>()); }

		[Theory]
		[InlineData(0, 2)]
		[InlineData(1, 3)]
		[InlineData(2, 4)]
		[InlineData(3, 5)]
		[InlineData(4, 6)]
		public void EachChargeAddsOneShareOfTheChosenRelicsMeter(int index, int count) {
			Build<Relic>(index);
			Assert.Same(manager.allRelics[index], manager.activeRelic);
			Assert.Equal(manager.relicSfxList[index], RelicManager.ActiveRelicSfx);
			Assert.False(manager.activateRelicButton.Interactable);
			XMessaging.BroadcastGlobalEvent("IncrementRelicMeter");
			Assert.Equal(1f / count, charge, 5);
		}

		[Fact]
		public void TheRelicIsNamedAfterTheOneChosenUnderRelicKey() {
			// A key other than the default still selects the relic stored under it.
			Build<AxeRelic>(2, "TutorialRelic");
			Assert.Equal("Axe", manager.ActiveRelicName);
		}

		[Fact]
		public void MatchingMarblesChargeTheMeterUntilTheRelicCanBeUsed() {
			// With the bow linked to the first type, the first chain spawns no charges and the
			// second spawns three.
			Build<ArcheryRelic>(0).linkedMarbleType = round.Types[0];
			var pool = Ui<SpawnPool>();
			var prefab = new GameObject("Charge");
			prefab.SetActive(false);
			prefab.AddComponent<DOTweenAnimation>();
			prefab.AddComponent<RelicChargeBehavior>();
			var curve = new GameObject("Curve");
			curve.transform.SetParent(prefab.transform);
			curve.AddComponent<DOTweenAnimation>();
			var go = new GameObject("Charges");
			go.SetActive(false);
			var handler = go.AddComponent<RelicChargeAnimationHandler>();
			Host.SetField(handler, "relicManager", manager);
			Host.SetField(handler, "maxCurveDistanceModifier", new FloatReference(0.5f));
			Host.SetField(handler, "rectTarget", Ui<RectTransform>());
			Host.SetField(handler, "animationPrefab", prefab.transform);
			Host.SetField(handler, "spawnPool", pool);
			go.SetActive(true);
			// Only the collider tagged RelicMeter charges the meter; the first touch with an
			// untagged collider must leave it unchanged.
			var meter = new GameObject("Meter") { tag = "RelicMeter" }.AddComponent<Collider2D>();

			round.Chain(2, 2, 2);
			Assert.Empty(pool.GetComponentsInChildren<RelicChargeBehavior>());
			round.Chain(1, 1, 1);
			var charges = pool.GetComponentsInChildren<RelicChargeBehavior>();
			Assert.Equal(3, charges.Length);
			Touch(charges[0], Ui<Collider2D>());
			Touch(charges[0], meter);
			round.RunFrames(40);
			// With the bow's count of 2, one charge fills about half the meter.
			Assert.InRange(fill.fillAmount, 0.5f, 0.52f);
			Touch(charges[1], meter);
			// While timers are paused, a second charge does not move the fill and nothing
			// completes.
			TimerUtility.PauseTimers();
			round.RunFrames(10);
			Assert.InRange(fill.fillAmount, 0.5f, 0.52f);
			Assert.Equal(0, completes);
			TimerUtility.UnpauseTimers();
			// Once the timers resume, the second charge fills the meter, and the button becomes
			// usable with its graphics shown.
			round.RunFrames(40);
			Assert.True(manager.activateRelicButton.Interactable);
			Assert.True(manager.allButtonGraphics[0].enabled);
			// A third charge on a full meter keeps the fill at 1 and the completion count at one.
			Touch(charges[2], meter);
			round.RunFrames(40);
			Assert.Equal(1f, fill.fillAmount);
			Assert.Equal(1, completes);
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void UsingTheRelicLocksTheRoundUntilThePowerHasPlayed(bool roundEnded) {
			Build<ArcheryRelic>(0);
			XMessaging.BroadcastGlobalEvent("IncrementRelicMeter");
			round.RunFrames(40);
			Ui<ActivateRelicButtonHook>().CallUseRelic();
			Assert.Equal(0f, fill.fillAmount);
			Assert.True(blocker.activeSelf);
			Assert.True(round.Timer.IsPaused && round.Supermix.IsPaused);
			Assert.Equal(1, manager.TimesActivated);
			XMessaging.BroadcastGlobalEvent("IncrementRelicMeter");
			if (roundEnded) XMessaging.BroadcastGlobalEvent("SignalGameEnd");
			manager.RelicAnimationEnd();
			round.RunFrames(50);
			Assert.True(round.Timer.IsPaused);
			round.RunFrames(40);
			Assert.False(round.Timer.IsPaused || round.Supermix.IsPaused);
			Assert.Equal(roundEnded, blocker.activeSelf);
			Assert.Equal(0f, fill.fillAmount);
		}

		[Fact]
		public void AnimationControlSetsDissolveAndWhite() {
			var go = new GameObject("RelicAnimation");
			go.SetActive(false);
			var material = new Material(Shader.Find("Dissolve"));
			material.SetFloat("_Dissolve", 0.7f);
			var control = go.AddComponent<RelicAnimationControl>();
			foreach (var p in new[] { "dissolve", "edge" }) {
				var c = go.AddComponent<FloatMaterialPropertyController>();
				Host.SetField(c, "_material", material);
				Host.SetField(c, "_propertyName", p);
				// Each controller goes into a field named after its property, so "dissolve" fills
				// dissolvePropertyController.
				Host.SetField(control, p + "PropertyController", c);
			}
			go.SetActive(true);
			control.Init();
			RunFrames(1);
			Assert.Equal(0f, material.GetFloat("dissolve"));
			Assert.Equal(1f, material.GetFloat("edge"));
			control.Dissolve(1f, 0.5f);
			RunFrames(15);
			Assert.Equal(0.5f, material.GetFloat("dissolve"), 2);
			RunFrames(20);
			Assert.Equal(1f, material.GetFloat("dissolve"));
			control.White(0f, 0f);
			Assert.Equal(0f, material.GetFloat("edge"));
		}

		[Fact]
		public void BowTurnsAShareOfTheMatchingMarblesIntoBombsAndShuffles() {
			// The fixed seed makes the random choice of bombs repeatable.
			Random.InitState(4);
			Build<ArcheryRelic>(0);
			matchValue.Value = 3;
			settings.bowMarbleConvertPercentage = 90;
			var alive = round.Alive;
			var before = alive.Select(m => m.transform.position).ToList();
			manager.RelicAnimationEnd();
			var bombs = alive.Where(m => Got(m, "ON_BECOME_BOMB") > 0).ToList();
			// With a match value of 3 and a 90 percent share, exactly six marbles get the bomb
			// event once each, and none of them has MatchID 4.
			Assert.Equal(6, bombs.Count);
			Assert.Equal(6, alive.Sum(m => Got(m, "ON_BECOME_BOMB")));
			Assert.DoesNotContain(bombs, m => m.Marbletype.MatchID == 4);
			var after = alive.Select(m => m.transform.position).ToList();
			Assert.NotEqual(before, after);
			// The shuffle moves marbles onto each other's places: the marbles' positions change,
			// but sorted by x the set of positions is the same.
			Assert.Equal(before.OrderBy(p => p.x), after.OrderBy(p => p.x));
		}

		[Fact]
		public void ArnisKillsTheMostCommonFilteredTypeAfterHighlightingIt() {
			var arnis = Build<ArnisRelic>(1);
			matchValue.Value = 5;
			Host.SetField(arnis, "marbletMatchValueFilter", matchValue);
			Host.SetField(arnis, "chainHighlightHandler", highlight);
			int powered = 0;
			arnis.onPowerActivated = new UnityEvent();
			arnis.onPowerActivated.AddListener(() => powered++);
			var alive = round.Alive;
			alive.First(m => m.Marbletype.MatchID == 4).Marbletype = round.Types[1];
			var ones = alive.Where(m => m.Marbletype.MatchID == 1).ToList();
			manager.RelicAnimationEnd();
			Assert.Equal(ones, alive.Where(m => Got(m, "HIGHLIGHT") == 1));
			ones[0].Marbletype = round.Types[2];
			round.RunFrames(50);
			Assert.Equal(9, round.Alive.Count);
			round.RunFrames(20);
			Assert.Equal(7, round.Alive.Count);
			Assert.Equal(new[] { true, false, false }, ones.Select(round.Alive.Contains));
			Assert.Equal(1, powered);
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void TheShapeHighlightsWhatItPassesAndClearsItAtItsEnd(bool fromCallAnimationEnd) {
			var axe = Build<AxeRelic>(2);
			var shape = new GameObject("Shape");
			shape.SetActive(false);
			var clearer = shape.AddComponent<ShapeClearer>();
			clearer._plusRelic = axe;
			var end = shape.AddComponent<CallAnimationEnd>();
			end._shapeRelic = axe;
			end._animator = shape.AddComponent<Animator>();
			axe.triggerObject = shape;
			axe._chainHiglightHandler = highlight;
			axe.Init();
			manager.RelicAnimationEnd();
			Assert.True(shape.activeSelf && round.Timer.IsPaused);
			var m = round.Alive;
			m[1].tag = "Bomb";
			foreach (var o in new Component[] { m[0], m[0], m[1], Ui<Collider2D>() }) Touch(clearer, o);
			Assert.True(Got(m[0], "HIGHLIGHT") == 1 && Got(m[1], "HIGHLIGHT") == 1);
			if (fromCallAnimationEnd) end.AnimationEnd();
			else clearer.AnimationEnd();
			Assert.False(shape.activeSelf || round.Timer.IsPaused);
			Assert.Equal(m.Skip(2), round.Alive);
		}

		[Fact]
		public void InitForgetsTheCoveredMarblesAndDeactivateStopsThePower() {
			var sword = Build<SwordRelic>(3);
			var shape = new GameObject("Shape");
			sword.triggerObject = shape;
			sword._chainHiglightHandler = highlight;
			sword.Init();
			manager.RelicAnimationEnd();
			sword.HighlightMarble(round.Alive[0]);
			// A second Init forgets the highlighted marble, so KillCoveredMarbles kills nothing
			// and all nine stay alive.
			sword.Init();
			Assert.False(shape.activeSelf);
			sword.KillCoveredMarbles();
			Assert.Equal(9, round.Alive.Count);
			sword.Deactivate();
			// After Deactivate, a later RelicAnimationEnd must neither show the shape nor pause
			// the timer.
			manager.RelicAnimationEnd();
			Assert.False(shape.activeSelf || round.Timer.IsPaused);
		}

		[Fact]
		public void ShieldShowsItselfAddsTimeUpToTheMaximumAndFadesOut() {
			var shield = Build<ShieldRelic>(4);
			settings.shieldAdditionalTime = 10;
			var images = new[] { Ui<SpriteRenderer>(), Ui<SpriteRenderer>() };
			foreach (var i in images) i.color = new Color(1, 1, 1, 0);
			shield.staticShieldImages = images;
			var overlay = shield.overlayImage = Ui<SpriteRenderer>();
			shield.shieldFsm = Ui<FSMOwner>();
			shield.shieldInfo = Ui<TextMeshProUGUI>();
			shield._timeDisplay = Ui<TimeDisplay>();
			var time = Ui<TextMeshProUGUI>();
			Host.SetField(shield._timeDisplay, "_timetext", time);
			shield.timer = round.Timer;
			int over = 0;
			shield.OnActivationOver = new UnityEvent();
			shield.OnActivationOver.AddListener(() => over++);
			manager.RelicAnimationEnd();
			Assert.All(images, i => Assert.Equal(1f, i.color.a));
			Assert.Equal(new Color(0, 0, 0, 0.9f), overlay.color);
			Assert.Contains("START", shield.shieldFsm.ReceivedEvents);
			Assert.Equal("+10 seconds", shield.shieldInfo.text);
			Host.RunFrame(15f);
			float left = round.Timer.RemainingTime;
			shield.AddTime();
			Assert.Equal(left + 10, round.Timer.RemainingTime, 3);
			Assert.Equal("55", time.text);
			shield.AddTime();
			Assert.Equal(60f, round.Timer.RemainingTime);
			Assert.Equal("60", time.text);
			shield.FinishUp();
			Assert.Equal(1, over);
			shield.FadeOutImage();
			round.RunFrames(15);
			Assert.InRange(images[1].color.a, 0.45f, 0.55f);
			Assert.InRange(overlay.color.a, 0.4f, 0.5f);
			round.RunFrames(20);
			Assert.True(images[0].color.a < 0.05f && overlay.color.a < 0.05f);
		}
	}
}
