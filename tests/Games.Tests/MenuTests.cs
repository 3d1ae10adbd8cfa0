/*
 * Drives single menu components (back-button handlers, loading hooks, scene loads, tips, text
 * helpers, curves, tweens and small effects) one at a time through the shared MenuTest helpers.
 * Each test builds its objects inactive, sets private fields by name, switches them on, and then
 * steps frames of a chosen length. It then checks the events raised, the prefs written, the scenes
 * loaded or the transforms moved. FSMs and UnityEvents act as recorders of what each component
 * sent.
 */
using System.Collections.Generic;
using System.Linq;
using BrateLor.Shaders.ImageEffects;
using DG.Tweening;
using DoozyUI;
using Lantevia.Games;
using Lantevia.Games.PlayMakerActions;
using Lantevia.Games.Tutorial;
using MadLevelManager;
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using ShockUI;
using TMPro;
using UI.Pagination;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Games.Tests {
	public class MenuTests : MenuTest {
		[Fact]
		public void EscapeSendsBackUnlessBlocked() {
			var fsm = Add<FSMOwner>();
			var h = Add<BackButtonHandler>();
			h.mainMenuFsm = fsm;
			On(fsm, h);
			Escape();
			h.SetDisabled();
			Escape();
			h.SetEnabled();
			var note = new GameObject().AddComponent<UINotification>();
			Escape();
			note.HideNotification(true);
			Escape();
			Assert.Equal(new[] { "Back", "Back" }, fsm.ReceivedEvents);
		}

		[Fact]
		public void AndroidBackRaisesItsEvent() {
			var n = Add<AndroidBackButtonNotifier>();
			n.OnBackButtonPressed = new UnityEvent();
			int calls = 0;
			n.OnBackButtonPressed.AddListener(() => calls++);
			On(n);
			// One frame runs before the key press, so the notifier has started when Escape
			// arrives, and the event fires once.
			RunFrames(1);
			Escape();
			Assert.Equal(1, calls);
		}

		[Theory, InlineData(true), InlineData(false)]
		public void RateUsBackClosesTheFsmAndNote(bool escape) {
			var fsm = new GameObject("RateUsFSM-Test").AddComponent<PlayMakerFSM>();
			var hook = Add<RateUsBackButtonHook>();
			hook.rateUsNotification = new GameObject().AddComponent<UINotification>();
			On(hook);
			if (escape) Escape(); else hook.CallBackButton();
			Assert.Equal(new[] { "LATER", "CONTINUE" }, fsm.ReceivedEvents);
			Assert.True(hook.rateUsNotification == null);
		}

		[Fact]
		public void InbetweenerLoadsTitleLoading() {
			SceneManager.LoadScene("Inbetweener");
			On(Add<InbetweenerManager>());
			// Two frames of 0.125 s leave the scene in place, and one more frame of 0.1 s loads
			// it, so the switch comes after more than 0.25 s and by 0.35 s.
			RunFrames(2, .125f);
			Assert.Equal("Inbetweener", SceneManager.GetActiveScene().name);
			RunFrames(1, .1f);
			Assert.Equal("TitleLoading", SceneManager.GetActiveScene().name);
		}

		[Theory, InlineData(false, "NEW"), InlineData(true, "OLD")]
		public void TitleLoadingSendsNewOrOld(bool tutorialDone, string sent) {
			if (tutorialDone) PlayerPrefs.SetInt("TutorialDone", 1);
			var hook = Add<TitleLoadingHook>();
			var fsm = Add<PlayMakerFSM>();
			fsm.AddState("Tick", new CallNewPlayerTick());
			fsm.AddState("Switch", new TitleLoadingSwitchFlow { loadingHook = hook.gameObject });
			fsm.AddTransition("Tick", "FINISHED", "Switch");
			foreach (var s in new[] { "NEW", "OLD" }) { fsm.AddState(s); fsm.AddTransition("Switch", s, s); }
			fsm.StartState = "Tick";
			On(hook, fsm);
			RunFrames(1);
			Assert.Equal(sent, fsm.ActiveStateName);
		}

		[Fact]
		public void BloomIsOnAtFirstRunOnly() {
			var hook = new GameObject().AddComponent<TitleLoadingHook>();
			hook.bloomPrefsKey = ScriptableObject.CreateInstance<Data.StringVariable>();
			hook.bloomPrefsKey.Value = "Bloom";
			hook.CheckBloomSettings();
			Assert.Equal(1, PlayerPrefs.GetInt("Bloom"));
			PlayerPrefs.SetInt("Bloom", 0);
			hook.CheckBloomSettings();
			Assert.Equal(0, PlayerPrefs.GetInt("Bloom"));
		}

		[Theory, InlineData("Loaded"), InlineData("")]
		public void MadLoadLoadsAllThenSendsOrEnds(string evt) {
			var after = new MadLevelExtension { scenesAfter = { new MadLevelScene { scenePath = "S/UI" }, new MadLevelScene { scenePath = "S/FX" } } };
			MadLevelConfiguration.SetActive(new MadLevelConfiguration { levels = { new MadLevelConfiguration.Level { name = "Level1", sceneName = "Gameplay", extension = after } } });
			var load = new MadLoadSceneAsynchAction { sceneName = "Level1", loadedEvent = evt };
			var fsm = Add<FSMOwner>();
			fsm.AddState("Load", load);
			fsm.StartState = "Load";
			On(fsm);
			RunFrames(1);
			Assert.Equal("Gameplay", SceneManager.GetActiveScene().name);
			Assert.Equal(evt == "" ? new string[0] : new[] { evt }, fsm.ReceivedEvents);
			Assert.Equal(evt == "" ? Status.Success : Status.Running, load.status);
			load.EndAction();
		}

		[Fact]
		public void LoadingBackgroundRotates() {
			var sprites = new[] { new Sprite(), null, new Sprite() };
			var image = Add<Image>();
			var alt = Set(Add<LoadingBGAlternator>(), "targetImage", image, "spriteRotation", sprites);
			On(alt);
			PlayerPrefs.SetInt("rotkey", 2);
			alt.ChangeBackground();
			Assert.Same(sprites[2], image.sprite);
			alt.IncrementLoadingCounter();
			Assert.Equal(0, PlayerPrefs.GetInt("rotkey"));
			alt.ChangeBackground();
			alt.IncrementLoadingCounter();
			Assert.Equal(1, PlayerPrefs.GetInt("rotkey"));
			alt.ChangeBackground();
			Assert.Same(sprites[0], image.sprite);
		}

		[Fact]
		public void TutorialMarksLastPageAndPlays() {
			SceneManager.LoadScene("Tutorial");
			var fsm = new GameObject().AddComponent<PlayMakerFSM>();
			var setter = Set(new GameObject().AddComponent<PlaymakerVariableSetter>(), "_fsm", fsm, "_variableName", "Done");
			var rect = Add<PagedRect>();
			for (int i = 0; i < 3; i++) rect.Pages.Add(new GameObject().AddComponent<Page>());
			var t = Set(Add<TutorialPageHandler>(), "fsmVariableSetter", setter, "pagedRect", rect);
			On(rect, t);
			RunFrames(1);
			t.CheckPage(rect.Pages[1], rect.Pages[0]);
			Assert.False(fsm.FsmVariables.GetFsmBool("Done").Value);
			t.CheckPage(rect.Pages[2], rect.Pages[1]);
			Assert.True(fsm.FsmVariables.GetFsmBool("Done").Value);
			t.TempPlay();
			Assert.Equal("Gameplay", SceneManager.GetActiveScene().name);
		}

		[Fact]
		public void TutorialPageTweensBothWays() {
			var anim = Add<DOTweenAnimation>();
			anim.endValueV3 = new Vector3(0, 10, 0);
			anim.autoPlay = anim.autoKill = false;
			var page = Set(Add<TutorialPage>(), "tweenAnimation", anim);
			On(anim, page);
			RunFrames(1);
			page.FocusPage();
			RunFrames(5, .25f);
			Assert.Equal(10f, anim.transform.position.y, 3);
			page.UnfocusPage();
			RunFrames(5, .25f);
			Assert.Equal(0f, anim.transform.position.y, 3);
		}

		/// <summary>
		/// Each spawned tip text is logged, and "-" is logged for each despawn.
		/// </summary>
		readonly List<string> _tips = new List<string>();

		/// <summary>
		/// The tip's escaped "\\n" comes out as a real line break in the spawned text. The cooldown
		/// is 0.5 s, and a negative duration is used for a tip that stays up.
		/// </summary>
		TipsSpawner Tips(float duration, bool onAwake) {
			var c = ScriptableObject.CreateInstance<TipsConfig>();
			c.tips = new List<TipsElement> { new TipsElement { Tip = "Tap\\nhold" } };
			var t = Set(Add<TipsSpawner>(), "config", c, "cooldown", .5f, "duration", duration, "startOnAwake", onAwake);
			t.OnSpawned = new TipsSpawner.SpawnEvent();
			t.OnSpawned.AddListener(_tips.Add);
			t.OnDespawned = new UnityEvent();
			t.OnDespawned.AddListener(() => _tips.Add("-"));
			On(t);
			return t;
		}

		[Fact]
		public void TipsCycleUntilEnded() {
			var t = Tips(1, false);
			t.ForceStart();
			RunFrames(3, .25f);
			Assert.Equal(new[] { "Tap\nhold" }, _tips);
			RunFrames(3, .25f);
			t.ForceEnd();
			RunFrames(12, .25f);
			Assert.Equal(new[] { "Tap\nhold", "-", "Tap\nhold", "-" }, _tips);
		}

		[Fact]
		public void TipStaysUpWithoutDuration() {
			Tips(-1, true);
			RunFrames(20, .25f);
			Assert.Equal(new[] { "Tap\nhold" }, _tips);
		}

		[Fact]
		public void DisablingTipsClearsTimers() {
			var t = Tips(1, false);
			t.ForceStart();
			t.gameObject.SetActive(false);
			RunFrames(12, .25f);
			Assert.Single(_tips);
		}

		[Fact]
		public void TipsConfigFetchesByWeight() {
			var c = ScriptableObject.CreateInstance<TipsConfig>();
			c.tips = new[] { 0, 1, 3 }.Select(w => new TipsElement { Tip = "w" + w, Weight = w }).ToList();
			var picks = Enumerable.Range(0, 400).Select(i => c.Fetch().Tip).ToList();
			Assert.DoesNotContain("w0", picks);
			Assert.InRange(picks.Count(p => p == "w1"), 60, 140);
		}

		[Fact]
		public void HideTaskHidesTheElement() {
			UIManager.ShowUiElement("Tips", UIManager.DefaultCategory);
			var task = new UIElementHideTask { elementName = "Tips" };
			Assert.Equal(Status.Success, task.Execute(new GameObject().AddComponent<FSMOwner>()));
			Assert.False(UIManager.IsVisible("Tips", UIManager.DefaultCategory));
		}

		[Fact]
		public void TextFormatterFillsItsFormat() {
			var format = ScriptableObject.CreateInstance<Data.StringVariable>();
			var f = Set(Add<TextFormatter>(), "_text", new Data.StringReference { UseConstant = false, Variable = format });
			f.OnFormatText = new UnityEvents.S();
			var log = Rec(f.OnFormatText);
			format.Value = "<{0}>";
			f.FormatText("a");
			format.Value = "{0}{1}";
			f.FormatText("a", "b");
			format.Value = "{0}{1}{2}";
			f.FormatText("a", "b", "c");
			format.Value = "{0}{1}{2}{3}";
			f.FormatText("a", "b", "c", "d");
			Assert.Equal(new[] { "<a>", "ab", "abc", "abcd" }, log);
		}

		[Fact]
		public void TextMeshUtilityWritesValue() {
			var u = new GameObject().AddComponent<TextMeshUtility>();
			u.myText = Add<TextMeshProUGUI>();
			u.prefix = "x"; u.suffix = "!";
			u.SetText(5);
			Assert.Equal("x5!", u.myText.text);
		}

		[Fact]
		public void TMPReplacerReplacesAtStart() {
			var text = Add<TextMeshProUGUI>();
			text.text = "Hi NAME, NAME!";
			On(Set(Add<TMPReplacer>(), "_text", text, "_target", "NAME", "_replacement", "Ann"));
			RunFrames(1);
			Assert.Equal("Hi Ann, Ann!", text.text);
		}

		[Fact]
		public void ToggleSliderRaisesAtEnds() {
			var slider = Add<Slider>();
			var h = Set(Add<ToggleSliderHandler>(), "_slider", slider);
			h.OnSliderToggle = new UnityEvents.B();
			var log = Rec(h.OnSliderToggle);
			slider.onValueChanged.AddListener(h.HandleToggleSlider);
			slider.value = 1;
			slider.value = .5f;
			slider.value = 0;
			Assert.Equal(new[] { true, false }, log);
		}

		[Fact]
		public void RectWidthScalerSizesWhileEnabled() {
			var reference = new GameObject().AddComponent<RectTransform>();
			reference.sizeDelta = new Vector2(1, 960);
			var target = new GameObject().AddComponent<RectTransform>();
			var s = Set(Add<RectWidthScaler>(), "_referenceRect", reference, "_target", target);
			On(s);
			s.SendMessage("OnRectTransformDimensionsChange");
			Assert.Equal(new Vector2(340, 960), target.sizeDelta);
			s.enabled = false;
			reference.sizeDelta = new Vector2(1, 1920);
			s.SendMessage("OnRectTransformDimensionsChange");
			Assert.Equal(340f, target.sizeDelta.x);
		}

		[Fact]
		public void SizeCurveScalesToTarget() {
			var c = Set(Add<SizeCurve>(), "targetSize", new Vector3(2, 2, 1), "_curve", AnimationCurve.Linear(0, 0, 1, 1));
			On(c);
			RunFrames(1);
			c.PlayCurve();
			RunFrames(2, .25f);
			Assert.Equal(1.5f, c.transform.localScale.x, 3);
			RunFrames(3, .25f);
			Assert.Equal(new Vector3(2, 2, 1), c.transform.localScale);
		}

		[Theory, InlineData(true, 10f), InlineData(false, 20f)]
		public void PositionCurveMovesToTarget(bool fixedEnds, float endX) {
			var target = new GameObject().AddComponent<RectTransform>();
			target.position = new Vector3(10, 0, 0);
			var c = Set(Add<UIPositionTargetCurve>(), "target", target, "staticPositions", fixedEnds, "_curve", AnimationCurve.Linear(0, 0, 1, 1));
			On(c);
			RunFrames(1);
			target.position = new Vector3(20, 0, 0);
			c.PlayCurve();
			RunFrames(5, .25f);
			Assert.Equal(endX, c.transform.position.x, 3);
		}

		[Fact]
		public void LineGroupSwapsBaseAndHighlight() {
			var l = new GameObject().AddComponent<LineGroupHandler>();
			l.baseLines = new[] { Add<Image>(), Add<Image>() };
			l.highlightLines = new[] { Add<Image>(), Add<Image>() };
			l.highlightLines[1].enabled = false;
			l.SetHighlight(1);
			Assert.Equal((true, false, true), (l.baseLines[0].enabled, l.baseLines[1].enabled, l.highlightLines[1].enabled));
			l.SetBaseLine(1);
			Assert.Equal((true, false), (l.baseLines[1].enabled, l.highlightLines[1].enabled));
		}

		[Theory, InlineData(0), InlineData(1)]
		public void RepeatedActionRaisesWhileActive(int type) {
			var a = Add<RepeatedAction>();
			Host.SetField(a, "_updateType", type);
			a.OnActive = new UnityEvent();
			int n = 0;
			a.OnActive.AddListener(() => n++);
			On(a);
			RunFrames(2);
			a.Activate(true);
			RunFrames(3);
			a.Activate(false);
			RunFrames(2);
			Assert.Equal(3, n);
		}

		[Fact]
		public void TempAnimationPlaysAndEnds() {
			var anim = Add<Animator>();
			var t = new GameObject().AddComponent<TempAnimation>();
			t.ownAnimator = anim;
			t._onAnimationEnd = new OnAnimationEnd();
			var shown = new List<bool>();
			t._onAnimationEnd.AddListener(() => shown.Add(anim.gameObject.activeSelf));
			t.PlayAnimation();
			Assert.Equal(new[] { "Activate" }, anim.Triggers);
			t.EndAnimation();
			Assert.Equal(new[] { true, false }, shown.Append(anim.gameObject.activeSelf));
		}

		[Fact]
		public void WaitNFramesEndsAfterItsFramesOnEachEntry() {
			var task = new WaitNFramesAction { _frames = 2 };
			var owner = new GameObject().AddComponent<FSMOwner>();
			owner.AddState("Wait", task);
			for (int entry = 0; entry < 2; entry++) {
				owner.TriggerState("Wait");
				RunFrames(2);
				Assert.True(task.isRunning);
				RunFrames(1);
				Assert.Equal(Status.Success, task.status);
			}
		}

		[Fact]
		public void ParticleMotorMovesParticlesOnA() {
			var ps = new GameObject().AddComponent<ParticleSystem>();
			ps.transform.position = Vector3.one;
			ps.startLifetime = 10;
			On(Set(Add<ParticleMotor>(), "_particleSystem", ps, "_particleCount", 10));
			ps.Play();
			RunFrames(1);
			Host.PressKey(KeyCode.A);
			RunFrames(4, .5f);
			var buffer = new ParticleSystem.Particle[10];
			Assert.Equal(10, ps.GetParticles(buffer));
			Assert.All(buffer, p => Assert.Equal(Vector3.zero, p.position));
		}

		/// <summary>
		/// Exposes the base class's material and shader, which are otherwise not reachable from
		/// outside.
		/// </summary>
		class Effect : IEBase {
			public Material Made => material;
			public Shader Uses { set => shader = value; }
		}

		[Fact]
		public void ImageEffectMakesAndFreesMaterial() {
			var e = Add<Effect>();
			var shader = e.Uses = Shader.Find("Bloom");
			On(e);
			var m = e.Made;
			Assert.Same(m, e.Made);
			Assert.Same(shader, m.shader);
			e.enabled = false;
			Assert.True(m == null);
			Assert.NotSame(m, e.Made);
		}

		[Fact]
		public void CachedComponentsFoundInAwake() {
			var c = Add<CachedAnimationComponents>();
			var tween = c.gameObject.AddComponent<DOTweenAnimation>();
			var coin = new GameObject().AddComponent<CoinDetails>();
			coin.transform.SetParent(c.transform);
			On(c);
			Assert.Same(tween, c.doTweenAnimation);
			Assert.Same(coin, c.coinDetails);
		}
	}
}
