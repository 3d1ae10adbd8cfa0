/*
 * Tests the round's game jobs outside the relics: spawning and the marble queue, chain handling
 * and scoring, the timer and supermix, boosts, coins, the mystery box, world variables, pause and
 * the blocker. Make builds each component on an inactive object, sets its serialized fields, then
 * activates it. Log builds UnityEvents that write their calls into a shared list, so the order of
 * calls can be checked. Game actions run directly through Execute(null). Player data in DBManager
 * and world variables in WorldVariableTracker are the stores the tests write to and read back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DarkTonic.CoreGameKit;
using DG.Tweening;
using Example;
using HutongGames.PlayMaker;
using Lantevia.Games;
using Lantevia.Games.PlayMakerActions;
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using PathologicalGames;
using SimpleJSON;
using SIS;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using XScripts.Events;
using Xunit;
using Random = UnityEngine.Random;

namespace Games.Tests {
	public class RoundJobTests : EngineTest {
		// A component on its own object, its serialized fields (name, value pairs) set before it wakes.
		static T Make<T>(params object[] fields) where T : Component {
			var go = new GameObject(typeof(T).Name);
			go.SetActive(false);
			var c = go.AddComponent<T>();
			for (int i = 0; i < fields.Length; i += 2) Host.SetField(c, (string)fields[i], fields[i + 1]);
			go.SetActive(true);
			return c;
		}

		/// <summary>
		/// Each invocation appends entry, so a shared list shows which events fired and in what
		/// order.
		/// </summary>
		static UnityEvent Log(List<string> log, string entry) {
			var e = new UnityEvent();
			e.AddListener(() => log.Add(entry));
			return e;
		}

		static void Near(Vector3 expected, Vector3 actual) {
			// Positions count as equal within a distance of 0.001, and the message shows both
			// vectors when they differ.
			Assert.True(Vector3.Distance(expected, actual) < 1e-3f, expected + " vs " + actual);
		}

		static Death DeathOf(Component marble) { return Cacheable<Death>.Cached[marble.gameObject]; }

		/// <summary>
		/// Matches types by reference against round.Types, so only marbles alive at the moment of
		/// the call are returned.
		/// </summary>
		static List<MarbletypeHolder> OfType(Round round, int type) {
			return round.Alive.Where(m => m.Marbletype == round.Types[type]).ToList();
		}

		static void AddVariable(string name, int value) {
			WorldVariableTracker.AddWorldVariable(name, WorldVariableTracker.VariableType.Integer, value);
		}

		static int Variable(string name) { return WorldVariableTracker.GetWorldVariable(name).CurrentIntValue; }

		[Fact]
		public void StartMarblesComeFromTheBagTypedBeforeInit() {
			var round = Round.Build();
			var prefab = round.Types[0].BasePrefab;
			prefab.GetChild(0).GetComponent<PlayMakerFSM>().AddState("Idle", new SetNameViaMarbletypeAction {
				_marbletypeHolder = prefab.GetComponent<MarbletypeHolder>(), _renameTarget = prefab });
			round.Spawner.SpawnStartMarbles();
			Assert.Empty(round.Alive);
			round.RunFrames(3);
			Assert.Equal(9, round.Alive.Count);
			Assert.All(round.Alive, m => Assert.Equal(m.Marbletype.PrefabName, m.name));
			Assert.All(round.Types, t => Assert.Equal(3, round.Alive.Count(m => m.Marbletype == t)));
			Assert.Empty(Host.Exceptions);
		}

		[Fact]
		public void QueueEditsPutTypesWhereAsked() {
			// The seed makes the queue's shuffle and the random inserts repeatable.
			Random.InitState(7);
			var round = Round.Build();
			Marbletype a = round.Types[0], b = round.Types[1], c = round.Types[2];
			var spawner = round.Spawner;
			var queue = spawner.MarbleQueue;
			spawner.SpawnFromQueue();
			var bag = spawner.MarbleQueue.ToList();
			Assert.Equal(8, bag.Count);
			// The eight remaining marbles must not come back in sorted type order.
			Assert.NotEqual(new[] { a, a, b, b, b, c, c, c }, bag);
			queue.Clear();
			// Inserting past the end appends. From empty: c gives [c], a at 0 gives [a, c], b at 2
			// gives [a, c, b], and replacing slot 1 with a gives [a, a, b].
			spawner.InsertMarble(5, c);
			spawner.InsertMarble(0, a);
			spawner.InsertMarble(2, b);
			spawner.ReplaceMarble(1, a);
			Assert.Equal(new[] { a, a, b }, queue);
			for (int i = 0; i < 40; i++) spawner.InsertMarbleRandomly(c);
			// Forty random inserts grow the queue from 3 to 43, and with this seed c lands at both
			// ends.
			Assert.Equal(43, queue.Count);
			Assert.Equal(c, queue.First());
			Assert.Equal(c, queue.Last());
		}

		[Fact]
		public void ReplacementTakesTheOldMarblesPlace() {
			var round = Round.Build();
			round.Start();
			var old = OfType(round, 0)[0];
			old.transform.position = new Vector3(1, 2, 0);
			old.transform.rotation = Quaternion.Euler(0, 0, 30);
			round.Spawner.ReplaceWithNewType(old, round.Types[2]);
			Assert.False(round.Pool.IsSpawned(old.transform));
			Assert.False(old.gameObject.activeSelf);
			var fresh = round.Alive.Single(m => Vector3.Distance(m.transform.position, new Vector3(1, 2, 0)) < 1e-3f);
			Assert.Equal(round.Types[2], fresh.Marbletype);
			Assert.Equal(old.transform.rotation, fresh.transform.rotation);
			Assert.Equal("Idle", fresh.GetComponentInChildren<PlayMakerFSM>().ActiveStateName);
			Assert.Equal(9, round.Alive.Count);
		}

		[Fact]
		public void MatchingChainIsScoredAndItsMarblesGoBackToThePool() {
			var log = new List<string>();
			Make<NormalMatchEvent>("onNormalMatch", Log(log, "match"));
			var round = Round.Build();
			round.Start();
			var chain = OfType(round, 0);
			Assert.True(round.Chains.HandleChain(chain));
			Assert.Equal(new[] { "match" }, log);
			Assert.Equal(30, round.Score.TotalScore);
			Assert.All(chain, m => Assert.True(DeathOf(m).IsDead));
			round.RunFrames(1);
			Assert.All(chain, m => Assert.False(round.Pool.IsSpawned(m.transform)));
			Assert.Equal(6, round.Alive.Count);
		}

		[Theory]
		[InlineData("type", true, false, true)]
		[InlineData("short", true, false, true)]
		[InlineData("far", true, false, true)]
		[InlineData("type", false, false, false)]
		[InlineData("type", true, true, false)]
		public void WrongChainIsRefused(string fault, bool filled, bool supermix, bool error) {
			var log = new List<string>();
			Make<NormalMatchEvent>("onNormalMatch", Log(log, "match"));
			var round = Round.Build();
			var animator = new GameObject("Error").AddComponent<Animator>();
			Make<NoMatchNotifier>("_supermixManager", round.Supermix, "errorAnimator", animator);
			round.Start();
			if (filled) round.Supermix.AddCounter(30);
			round.Supermix.IsSupermix = supermix;
			var chain = OfType(round, 0);
			if (fault == "type") chain[2] = OfType(round, 1)[0];
			if (fault == "short") chain.RemoveAt(2);
			if (fault == "far") chain[2].transform.position = new Vector3(50, 0, 0);
			Assert.False(round.Chains.HandleChain(chain));
			Assert.Empty(log);
			Assert.Equal(0, round.Score.TotalScore);
			Assert.All(chain, m => Assert.False(DeathOf(m).IsDead));
			Assert.Equal(error, animator.Triggers.Contains("Error"));
		}

		// The coin pool and the handler sending coins toward the counter at (0, 10, 0).
		static SpawnPool CoinFlyIns() {
			// The coin prefab stays inactive with autoPlay off, so the handler decides when it
			// moves; the counter target sits at (0, 10, 0).
			var pool = Make<SpawnPool>("poolName", "Coins");
			var coin = new GameObject("Coin");
			coin.SetActive(false);
			coin.AddComponent<DOTweenAnimation>().autoPlay = false;
			coin.AddComponent<CoinDetails>();
			coin.AddComponent<Collider2D>();
			coin.AddComponent<CachedAnimationComponents>();
			var target = new GameObject("Counter").AddComponent<RectTransform>();
			target.position = new Vector3(0, 10, 0);
			Make<CoinAnimationHandler>("rectTarget", target, "animationPrefab", coin.transform, "spawnPool", pool);
			return pool;
		}

		[Fact]
		public void LongChainMakesABombAndACoinFliesFromIt() {
			var coins = CoinFlyIns();
			var round = Round.Build();
			round.Start();
			// Three more of the first type are put at the queue front and spawned, giving six of
			// that type.
			for (int i = 0; i < 3; i++) round.Spawner.InsertMarble(0, round.Types[0]);
			for (int i = 0; i < 3; i++) round.Spawner.SpawnFromQueue();
			round.RunFrames(3);
			var chain = OfType(round, 0);
			var bomb = chain[5];
			// A six-marble chain turns its last marble into a bomb and scores 60, compared with 30
			// for three. It sends six coins, one of them from the bomb's position. After a frame
			// the bomb is the only chain marble still in the pool.
			Assert.True(round.Chains.HandleChain(chain));
			Assert.Equal("Bomb", bomb.GetComponentInChildren<PlayMakerFSM>().ActiveStateName);
			Assert.Equal(60, round.Score.TotalScore);
			var flying = coins.GetComponentsInChildren<CoinDetails>();
			Assert.Equal(6, flying.Length);
			Assert.Contains(flying, c => Vector3.Distance(c.transform.position, bomb.transform.position) < 1e-3f);
			round.RunFrames(1);
			Assert.True(round.Pool.IsSpawned(bomb.transform));
			Assert.Equal(1, chain.Count(m => round.Pool.IsSpawned(m.transform)));
		}

		[Fact]
		public void TimerFallsWithTheFramesAndStopsWhilePaused() {
			var round = Round.Build();
			var config = ScriptableObject.CreateInstance<SupermixManagerConfig>();
			Host.SetField(config, "_maxCounter", 100f);
			Host.SetField(config, "_normalRate", 10f);
			round.Supermix.Initialize(config);
			var text = new GameObject("Time").AddComponent<TextMeshProUGUI>();
			var display = Make<TimeDisplay>("_gameTimer", round.Timer, "_timetext", text);
			round.Timer.OnTick.AddListener(display.OnTick);
			var fill = new GameObject("Fill").AddComponent<Image>();
			Make<TimerFillDisplay>("_gameTimer", round.Timer, "_image", fill);
			round.RunFrames(90);
			Assert.Equal(58.5f, round.Timer.RemainingTime, 3);
			Assert.Equal("59", text.text);
			Assert.Equal(58.5f / 60f, fill.fillAmount, 3);
			TimerUtility.PauseTimers();
			round.RunFrames(60);
			Assert.Equal(58.5f, round.Timer.RemainingTime, 3);
			Assert.Equal(0.15f, round.Supermix.FillRatio, 3);
			TimerUtility.UnpauseTimers();
			round.RunFrames(60);
			Assert.Equal(57.5f, round.Timer.RemainingTime, 3);
			Assert.Equal("58", text.text);
			Assert.Equal(57.5f / 60f, fill.fillAmount, 3);
			Assert.Equal(0.25f, round.Supermix.FillRatio, 3);
			int timeUps = 0;
			round.Timer.OnTimeUp.AddListener(() => timeUps++);
			// Two 60-second frames clamp the time at 0, and OnTimeUp fires only once.
			RunFrames(2, 60f);
			Assert.Equal(0f, round.Timer.RemainingTime);
			Assert.Equal("0", text.text);
			Assert.Equal(1, timeUps);
		}

		[Theory]
		[InlineData(2, 70f, 1)]
		[InlineData(0, 60f, 0)]
		public void TimeBoostLengthensTheRoundOnlyWhenOwned(int owned, float max, int left) {
			var round = Round.Build();
			DBManager.SetPlayerData("boost_time", new JSONData(owned));
			round.RunFrames(60);
			new HandleGameTimerBoostAction { _gameTimer = round.Timer, _itemId = "boost_time", _value = 10 }.Execute(null);
			Assert.Equal(max, round.Timer.MaxGameTime);
			Assert.Equal(max - 1f, round.Timer.RemainingTime, 3);
			Assert.Equal(left, DBManager.GetPlayerData("boost_time").AsInt);
		}

		[Fact]
		public void DyingMarbleSendsItsCoinToTheCounterWhichPulses() {
			var coins = CoinFlyIns();
			var round = Round.Build();
			round.Types[0].coinValue = 3;
			round.Start();
			var marble = OfType(round, 0)[0];
			DeathOf(marble).Kill(true);
			var coin = coins.GetComponentInChildren<CoinDetails>();
			Assert.Equal(3, coin.coinValue);
			Near(marble.transform.position, coin.transform.position);
			round.RunFrames(100);
			Near(new Vector3(0, 10, 0), coin.transform.position);
			Assert.True(coins.IsSpawned(coin.transform));
			round.RunFrames(30);
			Assert.False(coins.IsSpawned(coin.transform));

			var handler = Make<CoinHandler>();
			var text = new GameObject("Coins").AddComponent<TextMeshProUGUI>();
			var pulser = Make<CoinPulser>("textMeshPro", text);
			var trigger = Make<CoinParticleTrigger>("_coinHandler", handler, "pulser", pulser);
			round.RunFrames(1);
			// The trigger adds the coin's value to the handler, so the count becomes 3.
			trigger.SendMessage("OnTriggerEnter2D", coin.GetComponent<Collider2D>());
			Assert.Equal(3, handler.CoinCount);
			var sizes = new List<string>();
			for (int i = 0; i < 5; i++) {
				Host.RunFrame(0.1f);
				// Reads the number between the first six characters and '%' as the size. Over five
				// 0.1 s frames the pulse goes 112.5, 125, 112.5, 100, 100, peaking at 0.2 s.
				sizes.Add(text.text.Substring(6, text.text.IndexOf('%') - 6));
			}
			Assert.Equal(new[] { "112.5", "125", "112.5", "100", "100" }, sizes);
		}

		[Theory]
		[InlineData(1, 3, 4)]
		[InlineData(1, 20, 9)]
		[InlineData(0, 3, 1)]
		public void BombBoostTurnsFreeQueueSlotsIntoBombs(int owned, int count, int bombs) {
			var round = Round.Build();
			var bomb = ScriptableObject.CreateInstance<Marbletype>();
			round.Spawner.RefillQueue();
			round.Spawner.ReplaceMarble(4, bomb);
			DBManager.SetPlayerData("boost_bomb", new JSONData(owned));
			new HandleBombBoostAction { _marbleSpawner = round.Spawner, _itemId = "boost_bomb", _bombCount = count, _bomb = bomb }.Execute(null);
			var queue = round.Spawner.MarbleQueue;
			Assert.Equal(9, queue.Count);
			Assert.Equal(bomb, queue[4]);
			Assert.Equal(bombs, queue.Count(t => t == bomb));
			Assert.Equal(Math.Max(0, owned - 1), DBManager.GetPlayerData("boost_bomb").AsInt);
		}

		[Fact]
		public void RoundEndBombsGoOffOneAfterAnother() {
			var round = Round.Build();
			round.Start();
			var bombs = OfType(round, 2);
			DeathOf(bombs[0]).Kill(true);
			var handler = Make<RoundEndBombHandler>("_interval", 0.5f);
			var action = new KillMarblesSequentiallyAction {
				_delay = 0.1f, _interval = 0.1f, _poolName = "Marbles", _marbletype = round.Types[2], _roundEndBombHandler = handler };
			action.Execute(null);
			Assert.Equal(2, bombs.Count(b => DeathOf(b).IsDead));
			round.RunFrames(36);
			Assert.All(bombs, b => Assert.False(round.Pool.IsSpawned(b.transform)));
			Assert.True(action.isRunning);
			round.RunFrames(40);
			Assert.False(handler.IsRunning);
			Assert.Equal(Status.Success, action.status);
			Assert.Equal(6, round.Alive.Count);
		}

		[Fact]
		public void MysteryBoxCounterCyclesAndClearsTheSpawnedFlag() {
			var settings = ScriptableObject.CreateInstance<MysteryBoxSettings>();
			settings.completeGameCountPerBox = 3;
			var counts = new List<int>();
			for (int i = 0; i < 4; i++) {
				DBManager.SetPlayerData("mbox_spawned", new JSONData(1));
				new IncrementMysteryBoxCounterAction { boxSettings = settings }.Execute(null);
				counts.Add(DBManager.GetPlayerData("mbox_game_ct").AsInt);
				Assert.Equal(0, DBManager.GetPlayerData("mbox_spawned").AsInt);
			}
			Assert.Equal(new[] { 1, 2, 3, 1 }, counts);
		}

		[Theory]
		[InlineData("2", "0", true)]
		[InlineData("1", "0", false)]
		[InlineData("2", "1", false)]
		[InlineData(null, null, false)]
		public void MysteryBoxIsQueuedOnceLateInTheLastGameOfTheCycle(string played, string spawned, bool queued) {
			if (played != null) {
				DBManager.SetPlayerData("mbox_game_ct", new JSONData(played));
				DBManager.SetPlayerData("mbox_spawned", new JSONData(spawned));
			}
			var round = Round.Build();
			round.Spawner.RefillQueue();
			var box = new GameObject("Box");
			box.SetActive(false);
			var boxType = box.AddComponent<MarbletypeHolder>();
			boxType.Marbletype = ScriptableObject.CreateInstance<Marbletype>();
			var settings = ScriptableObject.CreateInstance<MysteryBoxSettings>();
			settings.completeGameCountPerBox = 3;
			settings.remainingTimeForBoxQueue = 59f;
			Make<MysteryBoxSpawnHandler>("_marbleSpawner", round.Spawner, "_gameTimer", round.Timer,
				"mysteryBoxJewelBase", boxType, "settings", settings);
			round.RunFrames(90);
			var queue = round.Spawner.MarbleQueue;
			Assert.DoesNotContain(boxType.Marbletype, queue);
			new MysteryBoxStartListen().Execute(null);
			round.RunFrames(30);
			Assert.Equal(queued ? 1 : 0, queue.Count(t => t == boxType.Marbletype));
			Assert.Equal(queued, queue[0] == boxType.Marbletype);
			Assert.Equal(queued ? "1" : spawned ?? "", DBManager.GetPlayerData("mbox_spawned").Value);
		}

		[Fact]
		public void MatchedTypesBigFormIsQueuedFirst() {
			var round = Round.Build();
			var big = ScriptableObject.CreateInstance<Marbletype>();
			Host.SetField(round.Types[0], "_bigMarbletype", big);
			Make<MysteryBoxSpawnHandler>("_marbleSpawner", round.Spawner);
			round.Start();
			round.Spawner.RefillQueue();
			Assert.True(round.Chain(1, 1, 1));
			Assert.True(round.Chain(2, 2, 2));
			Assert.False(round.Chain(4, 4));
			Assert.Equal(10, round.Spawner.MarbleQueue.Count);
			Assert.Equal(big, round.Spawner.MarbleQueue[0]);
		}

		[Fact]
		public void MysteryBoxScreenForwardsItsThreeSteps() {
			var log = new List<string>();
			var screen = Make<MysteryBoxScreenControl>("onBoxShown", Log(log, "shown"), "onBoxUnlocked", Log(log, "unlocked"),
				"onBoxOpened", Log(log, "opened"));
			screen.OnBoxShown();
			screen.OnBoxUnlocked();
			screen.OnBoxOpened();
			Assert.Equal(new[] { "shown", "unlocked", "opened" }, log);
		}

		[Fact]
		public void RoundFiguresMoveThroughWorldVariables() {
			var round = Round.Build();
			round.Start();
			round.Chain(1, 1, 1);
			var coins = Make<CoinHandler>();
			coins.AddToCount(4);
			AddVariable("Score", 0);
			AddVariable("CoinsEarned", 0);
			AddVariable("Coins", 100);
			DBManager.SetFunds("coins", 50);
			new SetScoreWorldVariableAction { _worldVariable = "Score", _scoreHandler = round.Score }.Execute(null);
			new SetCoinsEarnedWorldVariableAction { _worldVariable = "CoinsEarned", _coinHandler = coins }.Execute(null);
			new DoubleWorldVariableAction { _worldVariable = "CoinsEarned" }.Execute(null);
			new AddCoinsEarnedToCoinsWorldVariableAction { _coinsWorldVariable = "Coins", _coinsEarnedWorldVariable = "CoinsEarned" }.Execute(null);
			new AddCoinAction { cHandler = coins, coinId = "coins" }.Execute(null);
			var read = new GetWorldVariableIntAction { worldVariable = "Coins", saveAs = new FsmInt() };
			var fsm = new GameObject("Results").AddComponent<PlayMakerFSM>();
			fsm.AddState("Show", read);
			fsm.AddGlobalTransition("SHOW", "Show");
			fsm.SendEvent("SHOW");
			Assert.Equal(30, Variable("Score"));
			Assert.Equal(8, Variable("CoinsEarned"));
			Assert.Equal(108, read.saveAs.Value);
			Assert.Equal(54, DBManager.GetFunds("coins"));
		}

		[Theory]
		[InlineData(50, 50, 50)]
		[InlineData(40, 40, -1)]
		[InlineData(30, 40, -1)]
		public void HighScoreTakesOnlyAStrictlyHigherScore(int score, int high, int saved) {
			AddVariable("Score", score);
			AddVariable("High", 40);
			new ResolveHighScoreAction { _scoreWorldVariable = "Score", _highScoreWorldVariable = "High" }.Execute(null);
			Assert.Equal(high, Variable("High"));
			Assert.Equal(saved, PlayerPrefs.GetInt("HighScore", -1));
		}

		[Theory]
		[InlineData(7, true)]
		[InlineData(0, false)]
		public void ResultRowRefreshesOnlyForAValue(int value, bool shown) {
			AddVariable("Score", value);
			var refreshed = new List<int>();
			var onRefresh = new UnityEvents.I();
			onRefresh.AddListener(refreshed.Add);
			var helper = Make<WorldVariableHelper>("_variableName", "Score");
			var row = Make<ResultScreenValue>("onRefresh", onRefresh, "worldVariableHelper", helper);
			Assert.Equal(shown, row.RefreshValue());
			Assert.Equal(shown ? new[] { value } : new int[0], refreshed);
		}

		[Fact]
		public void PauseActionStopsTimeAndResumesAtScaleOne() {
			var log = new List<string>();
			Action freeze = () => log.Add("freeze");
			XMessaging.AddGlobalEventListener("StopFreezeFrame", freeze);
			try {
				Time.timeScale = 0.5f;
				new PauseAction { _shouldActivate = true }.Execute(null);
				Assert.Equal(0f, Time.timeScale);
				new PauseAction { _shouldActivate = false }.Execute(null);
				Assert.Equal(1f, Time.timeScale);
				Assert.Equal(new[] { "freeze" }, log);
			} finally {
				// The listener is removed in finally so later tests never receive it, even if an
				// assertion fails.
				XMessaging.RemoveGlobalEventListener("StopFreezeFrame", freeze);
			}
		}

		[Theory]
		[InlineData(false, false, 1)]
		[InlineData(false, true, 0)]
		[InlineData(true, false, 0)]
		public void LosingFocusIsReportedUnlessTimeStandsStill(bool focus, bool paused, int reports) {
			var log = new List<string>();
			var watcher = Make<OnApplicationLoseFocus>("OnLostFocus", Log(log, "lost"));
			new PauseAction { _shouldActivate = paused }.Execute(null);
			RunFrames(1);
			watcher.SendMessage("OnApplicationFocus", focus);
			Assert.Equal(reports, log.Count);
		}

		[Fact]
		public void BlockerFollowsItsEventsUntilTheGameEnds() {
			var fsm = new GameObject("Round").AddComponent<FSMOwner>();
			var blocker = new GameObject("Blocker");
			blocker.SetActive(false);
			blocker.AddComponent<BlockerActive>().fsmDude = fsm;
			var relics = Make<RelicManager>("blocker", blocker);
			new BlockerAction { _shouldActivate = true }.Execute(null);
			Assert.True(blocker.activeSelf);
			Assert.Equal(new[] { "Blocker Active" }, fsm.ReceivedEvents);
			new BlockerAction { _shouldActivate = false }.Execute(null);
			Assert.False(blocker.activeSelf);
			new BlockerAction { _shouldActivate = true }.Execute(null);
			new BroadcastEndGame().Execute(null);
			Assert.True(relics.IsGameEnd());
			new BlockerAction { _shouldActivate = false }.Execute(null);
			Assert.True(blocker.activeSelf);
			Assert.Equal(2, fsm.ReceivedEvents.Count);
		}
	}
}
