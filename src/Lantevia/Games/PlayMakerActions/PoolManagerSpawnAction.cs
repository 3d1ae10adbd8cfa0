/*
 * Two actions that spawn from a named PoolManager pool at a location object's position and
 * rotation. ParticleSystemSpawnAction spawns the particle prefab from the marble type's particle
 * configuration. It then hands that configuration to the ParticleConfigInitializer cached for the
 * new copy. PoolManagerSpawnAction spawns any prefab and can store the result in _saveAs. Each
 * caches its pool on first entry, so the name is read once per instance.
 */
using PathologicalGames;
using UnityEngine;

namespace Lantevia.Games.PlayMakerActions
{
    [HutongGames.PlayMaker.ActionCategory("Particles")]
	public class ParticleSystemSpawnAction : HutongGames.PlayMaker.FsmStateAction
	{

		public MarbletypeHolder _marbletypeHolder;
		public HutongGames.PlayMaker.FsmString _pool;
		public HutongGames.PlayMaker.FsmGameObject _location;

        private SpawnPool pool;	

		public override void OnEnter()
		{
				if (pool == null) {
					pool = PoolManager.Pools[_pool.Value];
				}
				 
				var copy = pool.Spawn(_marbletypeHolder.Marbletype.ParticleConfiguration.ParticlePrefab, _location.Value.transform.position, _location.Value.transform.rotation);
				
				Cacheable<ParticleConfigInitializer>.Cached[copy.gameObject]
					.InitializeParticles(_marbletypeHolder.Marbletype.ParticleConfiguration);
					
			Finish();
		}
	}

    [HutongGames.PlayMaker.ActionCategory("PoolManager")]
	public class PoolManagerSpawnAction : HutongGames.PlayMaker.FsmStateAction
	{

		public HutongGames.PlayMaker.FsmGameObject _prefab;
		public HutongGames.PlayMaker.FsmString _pool;
		public HutongGames.PlayMaker.FsmGameObject _location;
		public HutongGames.PlayMaker.FsmGameObject _saveAs;

        private SpawnPool pool;	

		public override void OnEnter()
		{
			if (pool == null) {
				pool = PoolManager.Pools[_pool.Value];
			}

			// Position and rotation are copied from _location at the moment of entry; the spawn
			// does not follow it later.
			var spawned = pool.Spawn(_prefab.Value.transform, _location.Value.transform.position, _location.Value.transform.rotation);
			if (_saveAs != null) {
				_saveAs.Value = spawned.gameObject;
			}
			Finish();
		}
	}
} // namespace Lantevia.Games.PlayMakerActions
