using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DoozyUI;

namespace ShockUI{
    [Category("ShockUI")]
    public class UIElementHideTask : ActionTask<GraphOwner> 
    {
        public BBParameter<string>  elementName;

        protected override void OnExecute()
        {       
            //This just calls a method from the Core's UIManager
            UIManager.HideUiElement (elementName.value, false);

            // Succeeds right after the hide call; it does not wait for the element to finish
            // hiding.
            EndAction(true);
        } 
    }
}
