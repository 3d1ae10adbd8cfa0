/*
 * Shows the selected tribe's logo ring on the image. If the image, the collection, the selected
 * tribe or its data is null, the sprite is left unchanged and the action still ends.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine.UI;

namespace Lantevia.Games {
	[Category("HaloHalo")]
	public class SetTribeMainMenuIndicator : ActionTask
    {
        public Image _image;
        public TribalCollection _tribalCollection;

        protected override void OnExecute()
        {
           if(_image != null && _tribalCollection != null && TribalSelector.GetTribe() != null && _tribalCollection.GetTribalData(TribalSelector.GetTribe()) != null) {
                _image.sprite = _tribalCollection.GetTribalData(TribalSelector.GetTribe()).LogoRing;
           }
            EndAction();
        }
    }
}
