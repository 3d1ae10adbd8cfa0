using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

namespace Lantevia.Games {
	[Category ("Lantevia/Games")]
	public class WaitNFramesAction : ActionTask {
		public BBParameter<int> _frames;
		private int count;

		// A graph reuses its task, so each entry of the state counts from 0 again.
		protected override void OnExecute () {
			count = 0;
		}

		/// <summary>
		/// Counting starts from the first update, so with 2 frames the action ends on the third
		/// update; 0 frames still waits one update.
		/// </summary>
		protected override void OnUpdate () {
			count++;
			if (count > _frames.value) {
				EndAction ();
			}
		}
	}
}
