/*
 * Returns a game object to a named PoolManager pool, optionally after a delay and under a parent.
 * The pool is looked up on first entry and kept, so later entries reuse it even if _pool's value
 * changes.
 */
using PathologicalGames;
using UnityEngine;

namespace Lantevia.Games.PlayMakerActions
{
    [HutongGames.PlayMaker.ActionCategory("PoolManager")]
	public class PoolManagerDespawnAction : HutongGames.PlayMaker.FsmStateAction
     {

		public HutongGames.PlayMaker.FsmGameObject _gameObject;
		public HutongGames.PlayMaker.FsmString _pool;
		public HutongGames.PlayMaker.FsmFloat _delay;
		public HutongGames.PlayMaker.FsmGameObject _parent;

        private SpawnPool pool;	

		/// <summary>
		/// Inspector defaults: no object, zero delay and no parent.
		/// </summary>
		public override void Reset() {
		_gameObject.Value = null;
		_pool.Value = "Pool Name";
		_delay.Value = 0.0f;
		_parent.Value = null;
		}
	
		public override void OnEnter() {
			if (pool == null) {
				pool = PoolManager.Pools[_pool.Value];
			}
			// Despawns after _delay seconds, under _parent when one is set.
			pool.Despawn(_gameObject.Value.transform, _delay.Value, _parent.Value != null ? _parent.Value.transform : null);
			Finish();
		}
	}
} // namespace Lantevia.Games.PlayMakerActions
