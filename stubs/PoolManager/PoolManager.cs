// Stand-in for Pool Manager (PathologicalGames): named pools that hand out and take back copies of prefabs.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames {
	public static class PoolManager {
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}

	public class SpawnPoolsDict {
		readonly List<SpawnPool> _pools = new List<SpawnPool>();

		public SpawnPool this[string poolName] {
			get {
				SpawnPool pool = _pools.Find(p => p != null && p.poolName == poolName);
				if (pool == null) throw new KeyNotFoundException("No SpawnPool named '" + poolName + "'.");
				return pool;
			}
		}

		internal void Add(SpawnPool pool) { _pools.Add(pool); }
		internal void Remove(SpawnPool pool) { _pools.Remove(pool); }
	}

	public class SpawnPool : MonoBehaviour {
		public string poolName = "";
		readonly HashSet<Transform> _spawned = new HashSet<Transform>();
		readonly Dictionary<Transform, Transform> _prefabOf = new Dictionary<Transform, Transform>();
		readonly Dictionary<Transform, List<Transform>> _despawned = new Dictionary<Transform, List<Transform>>();

		void Awake() { PoolManager.Pools.Add(this); }
		void OnDestroy() { PoolManager.Pools.Remove(this); }

		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot) {
			List<Transform> free;
			if (!_despawned.TryGetValue(prefab, out free)) _despawned[prefab] = free = new List<Transform>();
			free.RemoveAll(t => t == null);
			Transform inst;
			if (free.Count > 0) {
				inst = free[free.Count - 1];
				free.RemoveAt(free.Count - 1);
			} else {
				inst = Instantiate(prefab, pos, rot, transform);
				_prefabOf[inst] = prefab;
			}
			inst.position = pos;
			inst.rotation = rot;
			_spawned.Add(inst);
			inst.gameObject.SetActive(true);
			return inst;
		}

		public bool IsSpawned(Transform instance) { return _spawned.Contains(instance); }

		public void Despawn(Transform instance) {
			if (!_spawned.Remove(instance)) {
				Debug.LogWarning(instance.name + " is not spawned by pool " + poolName + ".");
				return;
			}
			instance.gameObject.SetActive(false);
			_despawned[_prefabOf[instance]].Add(instance);
		}

		public void Despawn(Transform instance, float seconds) { StartCoroutine(DespawnLater(instance, seconds, null)); }

		// The copy goes under parent when it is given back.
		public void Despawn(Transform instance, float seconds, Transform parent) {
			StartCoroutine(DespawnLater(instance, seconds, parent));
		}

		IEnumerator DespawnLater(Transform instance, float seconds, Transform parent) {
			yield return new WaitForSeconds(seconds);
			if (!IsSpawned(instance)) yield break;
			// A transform cannot become its own parent; the engine refuses that.
			if (parent != null && parent != instance) instance.SetParent(parent);
			Despawn(instance);
		}
	}
}
