/*
 * Action that calls SpawnOneItem on the agent's wave-synchronised prefab spawner once per loop
 * pass, repeated for the blackboard count, then succeeds.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;


namespace NodeCanvas.Tasks.CoreGameKit {
	using CoreGameKit = DarkTonic.CoreGameKit;

	[Category("CoreGameKit")]
    [Icon("CGT")]
	public class SpawnItem : ActionTask <CoreGameKit.WaveSyncroPrefabSpawner> {
        public BBParameter<int> spawnCount = 1;

		protected override string info {
			get {return string.Format("Spawn {0} Items", spawnCount.ToString());}
		}

        protected override void OnExecute()
        {
            // The count is read on every pass; a count of zero or below spawns nothing and the
            // action still succeeds.
            for (int i = 0; i < spawnCount.value; i++)
            {
                agent.SpawnOneItem();
            }
            EndAction(true);
        }
    }
}
