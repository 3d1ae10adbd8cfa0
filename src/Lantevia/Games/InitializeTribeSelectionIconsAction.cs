/*
 * Sets each Image in _imageComponents to the icon of the tribe at the same index in the
 * TribalCollection, so image i shows tribe i, then finishes.
 */
using UnityEngine.UI;
using UnityEngine;

namespace Lantevia.Games
{
    [HutongGames.PlayMaker.ActionCategory("HaloHalo")]
    public class InitializeTribeSelectionIconsAction : HutongGames.PlayMaker.FsmStateAction
    {
        public Image[] _imageComponents;

        public TribalCollection _tribalCollection;

        public override void OnEnter()
        {
            for (int i = 0; i < _imageComponents.Length; i++)
            {
                _imageComponents[i].sprite = _tribalCollection.GetTribalData(i).Icon;
            }
            Finish();
        }
    }
} // namespace Lantevia.Games
