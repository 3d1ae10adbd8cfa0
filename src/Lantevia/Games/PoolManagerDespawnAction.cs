/*
 * Returns the given transform to the named PathologicalGames pool after _delay seconds. The action
 * ends at once and does not wait for the despawn.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using PathologicalGames;

namespace Lantevia.Games
{
    [Category("PoolManager")]
    public class PoolManagerDespawnAction : ActionTask
    {
        [RequiredField] public BBParameter<Transform> _transform;
        public BBParameter<float> _delay;
        [RequiredField] public BBParameter<string> _pool;

        protected override void OnExecute()
        {   
            PoolManager.Pools[_pool.value].Despawn(_transform.value, _delay.value);
            EndAction();
        }
    }
}
