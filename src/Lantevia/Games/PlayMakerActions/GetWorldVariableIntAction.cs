/*
 * Copies the current integer value of the world variable named by worldVariable, taken from
 * WorldVariableTracker, into saveAs, then finishes.
 */
using DarkTonic.CoreGameKit;
using UnityEngine;

namespace Lantevia.Games.PlayMakerActions {
    [HutongGames.PlayMaker.ActionCategory("HaloHalo")]
	public class GetWorldVariableIntAction : HutongGames.PlayMaker.FsmStateAction
	{
		public string worldVariable;
		public HutongGames.PlayMaker.FsmInt saveAs;
		public override void OnEnter()
		{
			saveAs.Value = WorldVariableTracker.GetWorldVariable(worldVariable).CurrentIntValue;
			Finish();
		}
	}
} // namespace Lantevia.Games.PlayMakerActions
