/*
 * Action that reads the named world variable's current integer value into a blackboard integer and
 * succeeds immediately.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace NodeCanvas.Tasks.CoreGameKit {
	using CoreGameKit = DarkTonic.CoreGameKit;

	[Category("CoreGameKit")]
    [Icon("CGT")]
	public class GetWorldInteger: ActionTask<CoreGameKit.Killable> {
        public BBParameter<string> variableName;
        
		/// <summary>
		/// Holds a snapshot taken at execution time; later changes to the world variable do not
		/// update it until the task runs again.
		/// </summary>
		[BlackboardOnly]
        public BBParameter<int> saveAs;

        protected override string info {
			get { return string.Format("{0} = World Var {1}", saveAs.ToString(), variableName.ToString()); }
		}

		protected override void OnExecute() {
		    saveAs.value = CoreGameKit.WorldVariableTracker.GetWorldVariable(variableName.value).CurrentIntValue;
		    EndAction(true);
		}
	}
}
