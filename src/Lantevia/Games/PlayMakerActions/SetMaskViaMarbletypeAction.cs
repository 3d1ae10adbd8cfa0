/*
 * Sets the SpriteMask's sprite to the main sprite of the holder's current marble type, then
 * finishes. Reset clears both references, so they must be set in the editor.
 */
using UnityEngine;

namespace Lantevia.Games.PlayMakerActions
{
    [HutongGames.PlayMaker.ActionCategory("HaloHalo")]
    public class SetMaskViaMarbletypeAction : HutongGames.PlayMaker.FsmStateAction
    {

		public MarbletypeHolder _marbletypeHolder;
		public SpriteMask _spriteMask;

		public override void Reset() {
			_marbletypeHolder = null;
			_spriteMask = null;
		}

		public override void OnEnter() {
            _spriteMask.sprite = _marbletypeHolder.Marbletype.Sprite;
			Finish();
		}
	}
} // namespace Lantevia.Games.PlayMakerActions
