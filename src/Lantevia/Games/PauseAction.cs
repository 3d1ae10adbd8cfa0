/*
 * Pauses by broadcasting StopFreezeFrame and setting the time scale to 0, or resumes by setting it
 * back to 1. It then ends in the same frame.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using XScripts.Events;

namespace Lantevia.Games
{
    [Category("HaloHalo")]
    public class PauseAction : ActionTask
    {
        public BBParameter<bool> _shouldActivate;

        protected override void OnExecute()
        {
            if(_shouldActivate.value)
            {
                XMessaging.BroadcastGlobalEvent("StopFreezeFrame");
                Time.timeScale = 0;
            } else {
                Time.timeScale = 1;
            }
            EndAction();
        }
    }
}
