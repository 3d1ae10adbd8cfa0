/*
 * Plays the match sound of the marble type held by the MarbletypeHolder cached for _gameObject,
 * fire-and-forget through MasterAudio, then finishes.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using SIS;

namespace Lantevia.Games.PlayMakerActions {
    [HutongGames.PlayMaker.ActionCategory("HaloHalo")]
    public class PlayMarbleMatchSfx : HutongGames.PlayMaker.FsmStateAction
    {
		public MarbletypeHolder _marbletypeHolder;
		public GameObject _gameObject;

        public override void OnEnter()
        {
			var marbletypeHolder = Cacheable<MarbletypeHolder>.Cached[_gameObject];
			var soundName = marbletypeHolder.Marbletype.MatchSFX;
			// A marble type with no match sound set finishes without playing anything.
			if (soundName == null)
			{
				Finish();
				return;
			}

			MasterAudio.PlaySoundAndForget(soundName);
			Finish();
        }
    }
} // namespace Lantevia.Games.PlayMakerActions
