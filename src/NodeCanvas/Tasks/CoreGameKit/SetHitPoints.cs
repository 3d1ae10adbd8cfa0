/*
 * Action that combines the agent Killable's current hit points with a blackboard integer through
 * the chosen operation, writes the result back, then succeeds.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;


namespace NodeCanvas.Tasks.CoreGameKit {
	using CoreGameKit = DarkTonic.CoreGameKit;

	[Category("CoreGameKit")]
    [Icon("CGT")]
	public class SetHitPoints: ActionTask<CoreGameKit.Killable> {
      public OperationMethod operation;
      public BBParameter<int> value;

       protected override string info {
			get { return string.Format("HitPoints {0}{1}", OperationTools.GetOperationString(operation), (object)value);}
		}

		protected override void OnExecute() {

            // The new value is built from the current one, so with an adding operation, 10 hit
            // points and a value of 3 give 13.
            agent.currentHitPoints = OperationTools.Operate(agent.currentHitPoints, value.value, operation);
            EndAction(true);
		}
	}
}
