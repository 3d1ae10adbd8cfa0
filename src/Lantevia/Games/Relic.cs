/*
 * Base behaviour for relic powers, run in two stages: ActivatePower pauses the game timers when
 * the player uses the relic, and RealActivatePower later schedules RevertLock, which after
 * delayTime unpauses the timers, clears the manager's static active flag and broadcasts
 * DeactivateBlocker unless the game has ended.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using Lantevia.Games;

namespace Lantevia.Games {
    public class Relic : MonoBehaviour
    {
        public string relatedMarbleType;
        public Marbletype linkedMarbleType;
        public float delayTime = 1;
        public GameTimer _gameTimer;

        public Sprite relicFullSprite;
        public Sprite buttonBg, buttonFiller;
        public int fullMeterCount = 3;


        public RelicManager manager;

        public virtual void ActivatePower()
        {
            TimerUtility.PauseTimers();
        }

        public virtual void RealActivatePower()
        {
            StartCoroutine("RevertLock");
        }

        IEnumerator RevertLock()
        {
            yield return new WaitForSeconds(delayTime);
            TimerUtility.UnpauseTimers();
            RelicManager.isRelicStillActive = false;
            if (!manager.IsGameEnd()) {
                XScripts.Events.XMessaging.BroadcastGlobalEvent("DeactivateBlocker");
            }
        }

        /// <summary>
        /// Default meter capacity of one charge; the shown subclasses return their own count from
        /// RelicSettings.
        /// </summary>
        public virtual int GetFullMeterCount()
        {
            return 1;
        }
    }
}
