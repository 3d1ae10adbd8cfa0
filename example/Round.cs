using System.Collections.Generic;
using System.Linq;
using Data;
using HutongGames.PlayMaker;
using Lantevia.Games;
using PathologicalGames;
using UnityEngine;

namespace Example {
	/// <summary>
	/// One round built in code, as the gameplay scene would hold it: a marble pool, three marble types, the spawner,
	/// the timer, supermix, score and the chain handler.
	/// </summary>
	public class Round {
		public const float Frame = 1f / 60f;

		public SpawnPool Pool;
		public Marbletype[] Types;
		public MarbleSpawner Spawner;
		public GameTimer Timer;
		public SupermixManager Supermix;
		public ScoreHandler Score;
		public ChainHandler Chains;

		/// <summary>Marbles out of the pool and not dead.</summary>
		public List<MarbletypeHolder> Alive {
			get {
				return Cacheable<MarbletypeHolder>.Cached.Values
					.Where(m => m.gameObject.activeInHierarchy && !Cacheable<Death>.Cached[m.gameObject].IsDead).ToList();
			}
		}

		public static Round Build() {
			var round = new Round();
			var scene = new GameObject("Gameplay");
			scene.SetActive(false);

			round.Pool = Add<SpawnPool>(scene, "Marbles");
			round.Pool.poolName = "Marbles";
			var prefab = MarblePrefab(round.Pool.poolName);

			var chainMethod = ScriptableObject.CreateInstance<NormalChainMethod>();
			round.Types = new[] { 1, 2, 4 }.Select(id => Type(id, prefab, chainMethod)).ToArray();
			Resources.Add("NullMarble", Type(0, prefab, chainMethod));

			var bag = ScriptableObject.CreateInstance<MarbleBag>();
			foreach (var type in round.Types) bag.MarbleList.AddRange(new[] { type, type, type });

			var config = ScriptableObject.CreateInstance<SupermixManagerConfig>();
			Host.SetField(config, "_maxCounter", 100f);
			Host.SetField(config, "_supermixDuration", 5f);
			Host.SetField(config, "_pointsOnInvalidMatch", -5f);

			round.Spawner = Add<MarbleSpawner>(scene, "Spawner");
			Host.SetField(round.Spawner, "_marbleBag", bag);
			Host.SetField(round.Spawner, "_spawnPool", round.Pool);
			Host.SetField(round.Spawner, "_spawnBound", new Bounds(Vector3.zero, new Vector3(8, 8, 0)));
			Host.SetField(round.Spawner, "marblesStartCount", new IntReference(9));

			round.Timer = Add<GameTimer>(scene, "Timer");
			Host.SetField(round.Timer, "_maxGameTime", 60f);
			round.Supermix = Add<SupermixManager>(scene, "Supermix");
			Host.SetField(round.Supermix, "_config", config);
			round.Score = Add<ScoreHandler>(scene, "Score");
			round.Chains = Add<ChainHandler>(scene, "Chains");
			Host.SetField(round.Chains, "_supermixManager", round.Supermix);

			scene.SetActive(true);
			round.Supermix.Initialize(config);
			return round;
		}

		/// <summary>Starts the round's marbles and runs frames until they stand on the board.</summary>
		public void Start() {
			Spawner.SpawnStartMarbles();
			RunFrames(3);
		}

		public void RunFrames(int count) {
			for (int i = 0; i < count; i++) Host.RunFrame(Frame);
		}

		/// <summary>Hands the chain handler a chain of living marbles of the given match ids, one marble per id.</summary>
		public bool Chain(params int[] matchIds) {
			var alive = Alive;
			var chain = new List<MarbletypeHolder>();
			foreach (var id in matchIds) {
				var marble = alive.First(m => m.Marbletype.MatchID == id && !chain.Contains(m));
				chain.Add(marble);
			}
			return Chains.HandleChain(chain);
		}

		static T Add<T>(GameObject parent, string name) where T : Component {
			var go = new GameObject(name);
			go.transform.SetParent(parent.transform);
			return go.AddComponent<T>();
		}

		/// <summary>A marble whose FSM gives it back to the pool on "KILL".</summary>
		static Transform MarblePrefab(string poolName) {
			var marble = new GameObject("Marble");
			marble.SetActive(false);
			marble.tag = "Marble";
			marble.AddComponent<MarbletypeHolder>();
			marble.AddComponent<Death>();
			marble.AddComponent<TargetedAnimation>();
			marble.AddComponent<Collider2D>();
			var fsm = new GameObject("FSM").AddComponent<PlayMakerFSM>();
			fsm.transform.SetParent(marble.transform);
			var despawn = new Lantevia.Games.PlayMakerActions.PoolManagerDespawnAction {
				_gameObject = new FsmGameObject { Value = marble },
				_pool = new FsmString { Value = poolName },
				_delay = new FsmFloat { Value = 0f },
				_parent = new FsmGameObject(),
			};
			fsm.AddState("Idle");
			fsm.AddState("Bomb");
			fsm.AddState("Kill", despawn);
			fsm.AddGlobalTransition("INIT", "Idle");
			fsm.AddGlobalTransition("ON_BECOME_BOMB", "Bomb");
			fsm.AddGlobalTransition("KILL", "Kill");
			return marble.transform;
		}

		/// <summary>A marble type matching only itself, worth 10 points and 10 supermix charge a marble.</summary>
		static Marbletype Type(int matchId, Transform prefab, ChainMethod chainMethod) {
			var type = ScriptableObject.CreateInstance<Marbletype>();
			type.name = "Marble" + matchId;
			Host.SetField(type, "_prefabName", type.name);
			Host.SetField(type, "_basePrefab", prefab);
			Host.SetField(type, "_matchRadius", 10f);
			Host.SetField(type, "_chainMethod", chainMethod);
			Host.SetField(type, "_matchId", matchId);
			Host.SetField(type, "_matchValue", matchId);
			Host.SetField(type, "_supermixCharge", 10f);
			type.ScoreValue = 10;
			return type;
		}
	}
}
