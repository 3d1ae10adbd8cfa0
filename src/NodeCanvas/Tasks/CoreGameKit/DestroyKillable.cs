/*
 * Action that destroys the agent's Killable under a scenario name taken from the blackboard, then
 * succeeds at once.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace NodeCanvas.Tasks.CoreGameKit {
	using CoreGameKit = DarkTonic.CoreGameKit;
	
	[Category("CoreGameKit")]
    [Icon("CGT")]
	public class DestroyKillable : ActionTask<CoreGameKit.Killable> {
		/// <summary>
		/// Defaults to "Destroyed"; passed as the first argument to DestroyKillable.
		/// </summary>
		public BBParameter<string> scenarioName = "Destroyed";

		protected override void OnExecute() {
            agent.DestroyKillable(scenarioName.value, false);
            EndAction(true);
        }
    }
}
