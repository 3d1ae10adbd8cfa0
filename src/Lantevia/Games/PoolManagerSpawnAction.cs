/*
 * Spawns an instance of the prefab from the named pool at the given position and rotation. It
 * stores the spawned transform in _saveAs for later tasks and ends at once.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using PathologicalGames;

namespace Lantevia.Games
{
    [Category("PoolManager")]
    public class PoolManagerSpawnAction : ActionTask
    {
        [RequiredField] public BBParameter<Transform> _prefabTransform;
        public BBParameter<Vector3> _position;
        public BBParameter<Quaternion> _rotation;
        public BBParameter<Transform> _saveAs;
        [RequiredField] public BBParameter<string> _pool;

        protected override void OnExecute()
        {   
            _saveAs.value = PoolManager.Pools[_pool.value].Spawn(_prefabTransform.value, _position.value, _rotation.value);
            EndAction();
        }
    }
}
