/*
 * Action that applies the blackboard damage amount to the agent's Killable through its own
 * TakeDamage method and succeeds in the same execution.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;


namespace NodeCanvas.Tasks.CoreGameKit {
	using CoreGameKit = DarkTonic.CoreGameKit;

	[Category("CoreGameKit")]
    [Icon("CGT")]
	public class TakeDamage : ActionTask <CoreGameKit.Killable> {
		/// <summary>
		/// Defaults to one point of damage per execution.
		/// </summary>
		public BBParameter<int> damage = 1;

		protected override string info {
			get {return string.Format("Take {0} Damage", damage);}
		}

		protected override void OnExecute() {
            
			agent.TakeDamage(damage.value);
            EndAction(true);
		}
	}
}
