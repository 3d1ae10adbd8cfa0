/*
 * Sends _hasTribeEvent when TribalSelector reports a chosen tribe and _hasNoTribeEvent otherwise,
 * then finishes.
 */
using UnityEngine;

namespace Lantevia.Games.PlayMakerActions
{
	[HutongGames.PlayMaker.ActionCategory("HaloHalo")]
	public class CheckIfHasTribeAction : HutongGames.PlayMaker.FsmStateAction
	{
		public HutongGames.PlayMaker.FsmEvent _hasTribeEvent;
		public HutongGames.PlayMaker.FsmEvent _hasNoTribeEvent;

		public override void OnEnter()
		{
			if (TribalSelector.HasTribe())
			{
				Fsm.Event(_hasTribeEvent);
			}
			else
			{
				Fsm.Event(_hasNoTribeEvent);
			}

			Finish();
		}
	}
} // namespace Lantevia.Games.PlayMakerActions
