/*
 * Action that despawns the agent's Killable with the Both event type, then ends successfully in
 * the same execution.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace NodeCanvas.Tasks.CoreGameKit {
	using CoreGameKit = DarkTonic.CoreGameKit;

	[Category("CoreGameKit")]
	[Icon("CGT")]
	public class DespawnKillable: ActionTask<CoreGameKit.Killable> {

		protected override void OnExecute() {
		    agent.Despawn(CoreGameKit.TriggeredSpawner.EventType.Both);
		    EndAction(true);
		}
	}
}
