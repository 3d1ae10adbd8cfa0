/*
 * Action that computes a new value for a named CoreGameKit world float from its current value, the
 * chosen operation and a blackboard float. It then hands that result to the world variable tracker
 * as a modifier in Set mode, with the agent's transform as sender, and succeeds at once.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;


namespace NodeCanvas.Tasks.CoreGameKit {
	using CoreGameKit = DarkTonic.CoreGameKit;

	[Category("CoreGameKit")]
    [Icon("CGT")]
	public class SetWorldFloat : ActionTask {
        public BBParameter<string> variableName;
        public OperationMethod operation;
        public BBParameter<float> value;

        protected override string info
        {
            get { return string.Format("WorldFloat {0}{1}{2}", variableName.ToString(), OperationTools.GetOperationString(operation), (object)value); }
        }

        protected override void OnExecute() {

            float curValue = CoreGameKit.WorldVariableTracker.GetWorldVariable(variableName.value).CurrentFloatValue;
            // The agent's transform is passed to ModifyPlayerStat as the sender of the change.
            Transform sender = agent.transform;
            var mod = new CoreGameKit.WorldVariableModifier(variableName.value, CoreGameKit.WorldVariableTracker.VariableType.Float);
            // Set mode makes the modifier store the value already computed below, so the chosen
            // operation is applied once, here, and not again by the tracker.
            mod._modValueFloatAmt.curModMode = CoreGameKit.KillerVariable.ModMode.Set;
            // With a subtracting operation, a current value of 2.5 and a value of 1.5 give 1.0 as
            // the stored amount.
            mod._modValueFloatAmt.Value = OperationTools.Operate(curValue, value.value, operation);
            CoreGameKit.WorldVariableTracker.ModifyPlayerStat(mod, sender);

            EndAction(true);
		}
	}
}
