/*
 * Puts the icon sprite of the holder's current marble type on the SpriteRenderer, then finishes.
 * Reset clears both references, so they must be set in the editor.
 */
using UnityEngine;

namespace Lantevia.Games.PlayMakerActions
{
    [HutongGames.PlayMaker.ActionCategory("HaloHalo")]
    public class SetIconViaMarbletypeAction : HutongGames.PlayMaker.FsmStateAction
    {

		public MarbletypeHolder _marbletypeHolder;
		public SpriteRenderer _spriteRenderer;

		public override void Reset() {
			_marbletypeHolder = null;
			_spriteRenderer = null;
		}

		public override void OnEnter() {
			_spriteRenderer.sprite = _marbletypeHolder.Marbletype.Icon;
			Finish();
		}
	}
} // namespace Lantevia.Games.PlayMakerActions
