/*
 * NodeCanvas action task that broadcasts the global SignalGameEnd event, which RelicManager uses
 * to set its game-end flag, then finishes at once.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;
using UnityEngine.Events;

namespace Lantevia.Games {
    public class BroadcastEndGame : ActionTask
    {
        protected override void OnExecute()
        {
            XScripts.Events.XMessaging.BroadcastGlobalEvent("SignalGameEnd");
            EndAction();
        }
    }
}
