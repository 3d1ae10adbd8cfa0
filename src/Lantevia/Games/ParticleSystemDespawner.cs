/*
 * Returns its own transform to the named PoolManager pool once the assigned particle system is no
 * longer alive, checking every frame.
 */
using PathologicalGames;
using UnityEngine;

namespace Lantevia.Games {
	public class ParticleSystemDespawner : MonoBehaviour {
		[SerializeField]
		private ParticleSystem _particleSystem;
		[SerializeField]
		private string _poolName;

		private SpawnPool _pool;

		private void Awake() {
			// The pool is looked up by name once, in Awake.
			_pool = PoolManager.Pools[_poolName];
		}

		private void Update () {
			if (_particleSystem.IsAlive()) {
				return;
			}
			_pool.Despawn(transform);
		}
	}
}
