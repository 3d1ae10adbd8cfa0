/*
 * Broadcasts the StartMysteryBoxListen global event, which activates box queueing in the spawn
 * handler, and ends immediately.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using XScripts.Events;

namespace Lantevia.Games {
	[Category("HaloHalo")]
	public class MysteryBoxStartListen : ActionTask
    {

        protected override void OnExecute()
        {
            XMessaging.BroadcastGlobalEvent("StartMysteryBoxListen");
            EndAction();
        }
    }
}
