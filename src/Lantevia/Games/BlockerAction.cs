/*
 * Broadcasts one of two global events, chosen by a blackboard flag, and ends right away. The
 * action keeps no state and does not wait for any listener.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using XScripts.Events;

namespace Lantevia.Games
{
    [Category("HaloHalo")]
    public class BlockerAction : ActionTask
    {
        public BBParameter<bool> _shouldActivate;

        protected override void OnExecute()
        {
            if(_shouldActivate.value)
                XMessaging.BroadcastGlobalEvent("ActivateBlocker");
            else
                XMessaging.BroadcastGlobalEvent("DeactivateBlocker");
            
            EndAction();
        }
    }
}
