/*
 * Starts the assigned particle system when play is true and stops it when false. It finishes at
 * once, without waiting for the particles to end.
 */
using UnityEngine;

namespace Lantevia.Games.PlayMakerActions {
	[HutongGames.PlayMaker.ActionCategory("Particles")]
	public class ParticleSystemPlayStopAction : HutongGames.PlayMaker.FsmStateAction {
		[HutongGames.PlayMaker.RequiredField]
		public ParticleSystem particleSystem;

		[HutongGames.PlayMaker.RequiredField]
		public HutongGames.PlayMaker.FsmBool play;

		public override void OnEnter() {
			if (play.Value) {
				particleSystem.Play();
			}
			else {
				particleSystem.Stop();
			}
			Finish();
		}
	} // ParticleSystemPlayStopAction class
} // namespace Lantevia.Games.PlayMakerActions
