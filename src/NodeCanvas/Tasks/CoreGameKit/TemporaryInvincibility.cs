/*
 * Action that starts a timed invincibility on the agent's Killable, using the blackboard time in
 * seconds.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;


namespace NodeCanvas.Tasks.CoreGameKit {
	using CoreGameKit = DarkTonic.CoreGameKit;

	[Category("CoreGameKit")]
    [Icon("CGT")]
	public class TemporaryInvincibility : ActionTask <CoreGameKit.Killable> {
		public bool waitActionFinish;
		public BBParameter<float> time = 1f;

		protected override string info {
			get {return string.Format("Invincible for {0} sec.", time);}
		}

		protected override void OnExecute() {

			agent.TemporaryInvincibility(time.value);
			// Without waiting, the action ends right after starting the timer; otherwise OnUpdate
			// keeps it running until the Killable reports it is no longer invincible.
			if (!waitActionFinish) {
				EndAction();
			}
		}

		protected override void OnUpdate() {
		    if (!agent.isInvincible)
		    {
				EndAction();
			}
		}
	}
}
