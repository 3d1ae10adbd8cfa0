/*
 * Looks up the tribe at the TribalSelector's current index in the TribalCollection, writes that
 * tribe's Name into result, then finishes.
 */
using UnityEngine;

namespace Lantevia.Games
{
	[HutongGames.PlayMaker.ActionCategory("HaloHalo")]
	public class GetTribeSelectorIndexedName : HutongGames.PlayMaker.FsmStateAction
	{
		public TribalSelector tribalSelector;
		public TribalCollection tribalCollection;
		public HutongGames.PlayMaker.FsmString result;

		public override void OnEnter()
		{
			result.Value = tribalCollection.GetTribalData(tribalSelector.TribeIndex).Name;
			Finish();
		}
	}
} // namespace Lantevia.Games
