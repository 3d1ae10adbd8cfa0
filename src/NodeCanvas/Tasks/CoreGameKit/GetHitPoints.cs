/*
 * Action that copies the agent Killable's current hit points into a blackboard integer and
 * succeeds at once.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace NodeCanvas.Tasks.CoreGameKit {
	using CoreGameKit = DarkTonic.CoreGameKit;

	[Category("CoreGameKit")]
    [Icon("CGT")]
	public class GetHitPoints: ActionTask<CoreGameKit.Killable> {

        /// <summary>
        /// Must be a blackboard variable, so later tasks can read the stored value.
        /// </summary>
        [BlackboardOnly]
        public BBParameter<int> saveAs;

        protected override string info {
			get { return string.Format("{0} = HitPoints", saveAs.ToString());}
		}

		protected override void OnExecute() {

		    saveAs.value = agent.currentHitPoints;
		    EndAction(true);
		}
	}
}
