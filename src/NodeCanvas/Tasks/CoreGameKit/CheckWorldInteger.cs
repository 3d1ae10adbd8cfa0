/*
 * Integer counterpart of the world float check. On each evaluation it reads the named world
 * variable's current integer value and compares it with a blackboard integer using the chosen
 * comparison, with no threshold.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;


namespace NodeCanvas.Tasks.CoreGameKit {
	using CoreGameKit = DarkTonic.CoreGameKit;

	[Category("CoreGameKit")]
    [Icon("CGT")]
	public class CheckWorldInteger : ConditionTask
    {
        public BBParameter<string> variableName;
        public CompareMethod operation;
        public BBParameter<int> value;

        protected override string info {
			get { return string.Format("WorldInteger {0}{1}{2}", variableName, OperationTools.GetCompareString(operation), (object)value);}
		}

		protected override bool OnCheck() {

			// Fetched anew at every check rather than cached.
			var currentStat = CoreGameKit.WorldVariableTracker.GetWorldVariable(variableName.value).CurrentIntValue;

			return OperationTools.Compare(currentStat, value.value, operation);
		}
	}
}
