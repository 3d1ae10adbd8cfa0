/*
 * Checks that the PlayMaker actions and NodeCanvas tasks for pooling, particles, marble types,
 * world variables, hit points, waves and audio buses change the engine as expected. PlayMaker
 * actions run through Enter, which puts them in a graph state and runs one frame. NodeCanvas tasks
 * are called directly with Execute or Check on an agent, sometimes null. Timed effects are checked
 * by advancing the host clock with RunFrames at 1/60 s a frame, once short of a delay and once
 * past it. Helpers build the Fx pool, a spawn spot and marble types whose private fields are set
 * by name.
 */
using System;
using DarkTonic.CoreGameKit;
using HutongGames.PlayMaker;
using Lantevia.Games;
using NodeCanvas.Framework;
using NodeCanvas.Tasks.CoreGameKit;
using NodeCanvas.Tasks.MasterAudioIntegration;
using ParadoxNotion;
using PathologicalGames;
using UnityEngine;
using Xunit;
using Audio = DarkTonic.MasterAudio.MasterAudio;
using PM = Lantevia.Games.PlayMakerActions;

namespace Games.Tests {
	public class ActionTests : EngineTest {
		// Enters a graph state holding the actions, as the marble's FSM does, and checks the state finished.
		static void Enter(params FsmStateAction[] actions) {
			// The state leaves Act only through FINISHED, so the Done assertion passes only when
			// the actions finish within the single 1/60 s frame run below; any exception the host
			// caught in that frame also fails the test.
			var fsm = new GameObject("Graph").AddComponent<PlayMakerFSM>();
			fsm.AddState("Act", actions);
			fsm.AddState("Done");
			fsm.AddTransition("Act", "FINISHED", "Done");
			fsm.StartState = "Act";
			Host.RunFrame(1f / 60f);
			Assert.Equal("Done", fsm.ActiveStateName);
			Assert.Empty(Host.Exceptions);
		}

		/// <summary>
		/// The pool name matches the _pool value that each pool action in these tests is given.
		/// </summary>
		static SpawnPool Pool() {
			var pool = new GameObject("Pool").AddComponent<SpawnPool>();
			pool.poolName = "Fx";
			return pool;
		}

		static GameObject Spot() {
			var spot = new GameObject("Spot");
			spot.transform.position = new Vector3(3, 4, 0);
			return spot;
		}

		static Marbletype Type(params object[] fields) {
			var type = ScriptableObject.CreateInstance<Marbletype>();
			// Fields come as name, value pairs: Type("_sprite", s, "_prefabName", "Ruby") sets two
			// private fields by name; an odd count throws when fields[i + 1] runs past the end.
			for (int i = 0; i < fields.Length; i += 2) Host.SetField(type, (string)fields[i], fields[i + 1]);
			return type;
		}

		static MarbletypeHolder Holder(Marbletype type) {
			var holder = new GameObject("Marble").AddComponent<MarbletypeHolder>();
			holder.Marbletype = type;
			return holder;
		}

		[Fact]
		public void NodeCanvasPoolTasksSpawnAndGiveBackAfterTheDelay() {
			var pool = Pool();
			var spawn = new PoolManagerSpawnAction { _prefabTransform = new GameObject("Spark").transform, _position = new Vector3(1, 2, 0), _rotation = Quaternion.Euler(0, 0, 90), _pool = "Fx" };
			Assert.Equal(Status.Success, spawn.Execute(pool));
			// The spawn task stores the spawned copy in _saveAs, and the despawn task below is
			// given that copy directly.
			var copy = spawn._saveAs.value;
			Assert.True(pool.IsSpawned(copy));
			Assert.Equal(new Vector3(1, 2, 0), copy.position);
			Assert.Equal(90f, copy.rotation.eulerAngles.z, 3);

			Assert.Equal(Status.Success, new PoolManagerDespawnAction { _transform = copy, _delay = 0.5f, _pool = "Fx" }.Execute(pool));
			// Against the 0.5 s delay, 25 frames are about 0.417 s, so the copy is still out; 10
			// more make 35 frames, about 0.583 s, and it must be back and inactive.
			RunFrames(25);
			Assert.True(pool.IsSpawned(copy));
			RunFrames(10);
			Assert.False(pool.IsSpawned(copy));
			Assert.False(copy.gameObject.activeSelf);
		}

		[Fact]
		public void PlayMakerPoolActionsSpawnKeepAndGiveBackThroughFsmValues() {
			var pool = Pool();
			var parent = new GameObject("Parent");
			var spawn = new PM.PoolManagerSpawnAction { _prefab = new GameObject("Spark"), _pool = "Fx", _location = Spot() };
			// The despawn action reads the copy through the same FSM variable the spawn action
			// filled, so spawn has to come first in the state.
			Enter(spawn, new PM.PoolManagerDespawnAction { _gameObject = spawn._saveAs, _pool = "Fx", _delay = 0.5f, _parent = parent });
			var copy = spawn._saveAs.Value.transform;
			Assert.True(pool.IsSpawned(copy));
			Assert.Equal(new Vector3(3, 4, 0), copy.position);
			// Counting the frame Enter ran, 21 frames are 0.35 s, under the 0.5 s delay; 15 more
			// make 36 frames, 0.6 s, by which the copy is despawned and moved under _parent.
			RunFrames(20);
			Assert.True(pool.IsSpawned(copy));
			RunFrames(15);
			Assert.False(pool.IsSpawned(copy));
			Assert.Same(parent.transform, copy.parent);
		}

		[Fact]
		public void MarbleParticlesSpawnPlayAndGoBackOnceDead() {
			var pool = Pool();
			var prefab = new GameObject("Burst");
			prefab.SetActive(false);
			var system = prefab.AddComponent<ParticleSystem>();
			Host.SetField(prefab.AddComponent<ParticleConfigInitializer>(), "_particleSystem", system);
			var despawner = prefab.AddComponent<ParticleSystemDespawner>();
			Host.SetField(despawner, "_particleSystem", system);
			Host.SetField(despawner, "_poolName", "Fx");
			var config = ScriptableObject.CreateInstance<ParticleConfig>();
			Host.SetField(config, "_particlePrefab", prefab.transform);

			Enter(new PM.ParticleSystemSpawnAction { _marbletypeHolder = Holder(Type("_particleConfig", config)), _pool = "Fx", _location = Spot() });
			// The copy is found as the pool's first child, so the spawn must parent it under the
			// pool.
			var copy = pool.transform.GetChild(0);
			Assert.True(pool.IsSpawned(copy));
			Assert.Equal(new Vector3(3, 4, 0), copy.position);
			Assert.True(copy.GetComponent<ParticleSystem>().isPlaying);
			// The copy must still be out after 30 frames (0.5 s) and back in the pool after 70 in
			// all, about 1.17 s.
			RunFrames(30);
			Assert.True(pool.IsSpawned(copy));
			RunFrames(40);
			Assert.False(pool.IsSpawned(copy));
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void PlayStopActionPlaysOrStops(bool play) {
			var system = new GameObject("Fx").AddComponent<ParticleSystem>();
			// For the stop case the system is started first, so a passing assertion shows the
			// action stopped it rather than finding it idle.
			if (!play) system.Play();
			Enter(new PM.ParticleSystemPlayStopAction { particleSystem = system, play = play });
			Assert.Equal(play, system.isPlaying);
		}

		[Fact]
		public void LookActionsCopyTheTypesSpritesAndName() {
			Sprite sprite = new Sprite(), icon = new Sprite(), gloss = new Sprite();
			var type = Type("_sprite", sprite, "_prefabName", "Ruby");
			type.Icon = icon;
			type.Gloss = gloss;
			var holder = Holder(type);
			var look = new GameObject("Look");
			SpriteRenderer body = look.AddComponent<SpriteRenderer>(), iconRenderer = look.AddComponent<SpriteRenderer>(), glossRenderer = look.AddComponent<SpriteRenderer>();
			var mask = look.AddComponent<SpriteMask>();
			Enter(new PM.SetSpriteViaMarbletypeAction { _marbletypeHolder = holder, _spriteRenderer = body },
				new PM.SetIconViaMarbletypeAction { _marbletypeHolder = holder, _spriteRenderer = iconRenderer },
				new PM.SetGlossViaMarbletypeAction { _marbletypeHolder = holder, _spriteRenderer = glossRenderer },
				new PM.SetMaskViaMarbletypeAction { _marbletypeHolder = holder, _spriteMask = mask },
				new PM.SetNameViaMarbletypeAction { _marbletypeHolder = holder, _renameTarget = look.transform });
			Assert.Same(sprite, body.sprite);
			Assert.Same(icon, iconRenderer.sprite);
			Assert.Same(gloss, glossRenderer.sprite);
			// The mask takes the type's main sprite, not a separate one, and the name comes from
			// the type's _prefabName field.
			Assert.Same(sprite, mask.sprite);
			Assert.Equal("Ruby", look.name);
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void SetBigGivesTheTargetTheBigFormAndSendsItsFsmTheEventOnlyWhenAsked(bool send) {
			var big = Type();
			var target = Holder(Type());
			var fsm = new GameObject("FSM").AddComponent<PlayMakerFSM>();
			// The FSM sits on a child of the target, so the action has to reach it there; with
			// _sendEvent false it must receive no event at all.
			fsm.transform.SetParent(target.transform);
			Enter(new PM.SetBigMarbletypeAction { _marbletypeHolder = Holder(Type("_bigMarbletype", big)), _gameObject = target.gameObject, _sendEvent = send, _eventName = "BECOME_BIG" });
			Assert.Same(big, target.Marbletype);
			Assert.Equal(send ? new[] { "BECOME_BIG" } : new string[0], fsm.ReceivedEvents);
		}

		[Theory]
		[InlineData("Ruby_Match")]
		[InlineData(null)]
		public void MatchSfxPlaysTheTypesSoundOrNothing(string sound) {
			var type = Type();
			type.MatchSFX = sound;
			var holder = Holder(type);
			Enter(new PM.PlayMarbleMatchSfx { _marbletypeHolder = holder, _gameObject = holder.gameObject });
			// A null MatchSFX must play nothing rather than fail, since Enter also checks that the
			// state finished without exceptions.
			Assert.Equal(sound == null ? new string[0] : new[] { sound }, Audio.PlayedSounds);
		}

		[Fact]
		public void WorldVariableTasksReadChangeAndCompare() {
			WorldVariableTracker.AddWorldVariable("Coins", WorldVariableTracker.VariableType.Integer, 10);
			WorldVariableTracker.AddWorldVariable("Speed", WorldVariableTracker.VariableType.Float, 2.5);
			var agent = new GameObject("Agent").AddComponent<Killable>();
			// Coins goes from 10 + 5 to 15 and Speed from 2.5 times 2 to 5; the Get tasks read
			// those into saveAs, and the Check tasks compare 15 with 15.
			Assert.Equal(Status.Success, new SetWorldInteger { variableName = "Coins", operation = OperationMethod.Add, value = 5 }.Execute(agent));
			Assert.Equal(Status.Success, new SetWorldFloat { variableName = "Speed", operation = OperationMethod.Multiply, value = 2f }.Execute(agent));
			var getInt = new GetWorldInteger { variableName = "Coins" };
			var getFloat = new GetWorldFloat { variableName = "Speed" };
			Assert.Equal(Status.Success, getInt.Execute(agent));
			Assert.Equal(Status.Success, getFloat.Execute(agent));
			Assert.Equal(15, getInt.saveAs.value);
			Assert.Equal(5f, getFloat.saveAs.value);
			Assert.True(new CheckWorldInteger { variableName = "Coins", operation = CompareMethod.EqualTo, value = 15 }.Check(agent));
			Assert.False(new CheckWorldInteger { variableName = "Coins", operation = CompareMethod.GreaterThan, value = 15 }.Check(agent));
		}

		/// <summary>
		/// Each case compares the stored value with 3: 2.97 falls within the tolerance, so it
		/// counts as equal and not as less, while 2.9 is 0.1 away, so it is unequal and less; the
		/// tolerance thus lies between 0.03 and 0.1.
		/// </summary>
		[Theory]
		[InlineData(2.97, CompareMethod.EqualTo, true)]
		[InlineData(2.9, CompareMethod.EqualTo, false)]
		[InlineData(2.97, CompareMethod.LessThan, false)]
		[InlineData(2.9, CompareMethod.LessThan, true)]
		public void CheckWorldFloatComparesWithinItsTolerance(double stored, CompareMethod operation, bool expected) {
			WorldVariableTracker.AddWorldVariable("Speed", WorldVariableTracker.VariableType.Float, stored);
			Assert.Equal(expected, new CheckWorldFloat { variableName = "Speed", operation = operation, value = 3f }.Check(null));
		}

		[Fact]
		public void HitPointTasksReadAndChangeTheKillable() {
			var killable = new GameObject("Enemy").AddComponent<Killable>();
			killable.currentHitPoints = 5;
			// 5 - 2 leaves 3 hit points, then 1 damage leaves the 2 read back below.
			Assert.Equal(Status.Success, new SetHitPoints { operation = OperationMethod.Subtract, value = 2 }.Execute(killable));
			Assert.Equal(Status.Success, new TakeDamage { damage = 1 }.Execute(killable));
			var get = new GetHitPoints();
			Assert.Equal(Status.Success, get.Execute(killable));
			Assert.Equal(2, get.saveAs.value);
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void TemporaryInvincibilityLastsItsTimeAndWaitsWhenAsked(bool wait) {
			var killable = new GameObject("Enemy").AddComponent<Killable>();
			var task = new TemporaryInvincibility { waitActionFinish = wait, time = 0.5f };
			// With waiting the task returns Running until the time ends; without it the task
			// succeeds at once. After 25 frames (about 0.417 s) invincibility holds in both cases,
			// and after 35 (about 0.583 s) it has ended and the task reports Success.
			Assert.Equal(wait ? Status.Running : Status.Success, task.Execute(killable));
			RunFrames(25);
			Assert.True(killable.isInvincible);
			Assert.Equal(wait, task.isRunning);
			RunFrames(10);
			Assert.False(killable.isInvincible);
			Assert.Equal(Status.Success, task.status);
		}

		[Fact]
		public void DestroyAndDespawnRemoveTheKillable() {
			var destroyed = new GameObject("A").AddComponent<Killable>();
			var despawned = new GameObject("B").AddComponent<Killable>();
			Assert.Equal(Status.Success, new DestroyKillable().Execute(destroyed));
			Assert.Equal(Status.Success, new DespawnKillable().Execute(despawned));
			// Compared with == so the engine's object equality counts the destroyed component as
			// null; despawning only deactivates the object.
			Assert.True(destroyed == null);
			Assert.False(despawned.gameObject.activeSelf);
		}

		[Fact]
		public void WaveTasksActOnTheLevelsWave() {
			new PauseWave().Execute(null);
			Assert.True(LevelSettings.IsWavePaused);
			new UnpauseWave().Execute(null);
			Assert.False(LevelSettings.IsWavePaused);
			// 30 frames add 0.5 s of wave time after the unpause, above the 0.4 s checked; the
			// restart sets it back to 0, and EndWave leaves CurrentWave at 1.
			RunFrames(30);
			Assert.True(LevelSettings.WaveElapsedTime > 0.4f);
			new RestartCurrentWave().Execute(null);
			Assert.Equal(0f, LevelSettings.WaveElapsedTime);
			new EndWave().Execute(null);
			Assert.Equal(1, LevelSettings.CurrentWave);
		}

		[Fact]
		public void SpawnItemSpawnsItsCount() {
			var spawner = new GameObject("Spawner").AddComponent<WaveSyncroPrefabSpawner>();
			spawner.itemPrefab = new GameObject("Item").transform;
			Assert.Equal(Status.Success, new SpawnItem { spawnCount = 3 }.Execute(spawner));
			Assert.Equal(3, spawner.SpawnedItems.Count);
		}

		[Fact]
		public void FadeBusRunsForItsFadeTimeAndSoloBusSolos() {
			var music = Audio.AddBus("Music");
			var sfx = Audio.AddBus("Sfx");
			var fade = new FadeBus { busName = "Music", volume = 0f, fadeTime = 0.5f };
			// The fade goes from 1 to 0 over 0.5 s: after 15 frames (0.25 s) the volume is checked
			// at 0.5 to two places, and after 32 (about 0.533 s) the fade is over at exactly 0.
			Assert.Equal(Status.Running, fade.Execute(null));
			RunFrames(15);
			Assert.True(fade.isRunning);
			Assert.Equal(0.5f, music.Volume, 2);
			RunFrames(17);
			Assert.Equal(Status.Success, fade.status);
			Assert.Equal(0f, music.Volume);
			// Soloing Sfx leaves its volume at 1 and Music unsoloed.
			Assert.Equal(Status.Success, new SoloBus { busName = "Sfx" }.Execute(null));
			Assert.True(sfx.Soloed);
			Assert.Equal(1f, sfx.Volume);
			Assert.False(music.Soloed);
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void BusTasksActOnTheNamedBusOrEveryBus(bool all) {
			var music = Audio.AddBus("Music");
			var sfx = Audio.AddBus("Sfx");
			new MuteBus { allBuses = all, busName = "Music" }.Execute(null);
			new PauseBus { allBuses = all, busName = "Music" }.Execute(null);
			new StopBus { allBuses = all, busName = "Music" }.Execute(null);
			// A fadeTime of 0 sets the volume at once, since it is asserted with no frame run.
			// With allBuses set, Sfx gets every change too; without it, Sfx keeps its starting
			// state and a volume of 1.
			new FadeBus { allBuses = all, busName = "Music", volume = 0.2f, fadeTime = 0f }.Execute(null);
			Assert.True(music.Muted && music.Paused && music.Stopped);
			Assert.Equal(0.2f, music.Volume);
			Assert.Equal(all, sfx.Muted);
			Assert.Equal(all, sfx.Paused);
			Assert.Equal(all, sfx.Stopped);
			Assert.Equal(all ? 0.2f : 1f, sfx.Volume);
		}

		[Theory]
		[InlineData(typeof(FadeBus))]
		[InlineData(typeof(MuteBus))]
		[InlineData(typeof(PauseBus))]
		[InlineData(typeof(StopBus))]
		public void BusTaskWithNeitherBusNorAllReportsASetupError(Type taskType) {
			var music = Audio.AddBus("Music");
			// Each task is built with its defaults, so it has no bus name and allBuses is off; it
			// must fail, log an error that starts with its class name and mentions Bus Name, and
			// leave the Music bus as it was.
			var task = (ActionTask)Activator.CreateInstance(taskType);
			Assert.Equal(Status.Failure, task.Execute(null));
			Assert.Contains(Debug.Messages, m => m.StartsWith("Error: " + taskType.Name) && m.Contains("Bus Name"));
			Assert.False(music.Muted || music.Paused || music.Stopped);
			Assert.Equal(1f, music.Volume);
		}
	}
}
