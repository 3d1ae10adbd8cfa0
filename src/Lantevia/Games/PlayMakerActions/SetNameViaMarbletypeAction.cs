/*
 * Renames the target transform's object to the PrefabName of the holder's current marble type,
 * then finishes. Reset clears both references, so they must be set in the editor.
 */
using UnityEngine;

namespace Lantevia.Games.PlayMakerActions
{
    [HutongGames.PlayMaker.ActionCategory("HaloHalo")]
    public class SetNameViaMarbletypeAction : HutongGames.PlayMaker.FsmStateAction
    {
		public MarbletypeHolder _marbletypeHolder;
		public Transform _renameTarget;

		public override void Reset() {
			_marbletypeHolder = null;
			_renameTarget = null;
		}

		public override void OnEnter() {
			_renameTarget.name = _marbletypeHolder.Marbletype.PrefabName;
			Finish();
		}
	}
} // namespace Lantevia.Games.PlayMakerActions
