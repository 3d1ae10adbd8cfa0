/*
 * Relic whose power enables a trigger object; marbles reported by ShapeClearer triggers go to
 * HighlightMarble, which highlights and records each one once, and KillCoveredMarbles later kills
 * every recorded marble, empties the list and unpauses timers. Init re-arms the relic and hides
 * the trigger, while Deactivate hides it and blocks further activations until Init runs again.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using XScripts.Events;

namespace Lantevia.Games {
    public class ShapeClearRelic : Relic
    {
        public GameObject triggerObject;
        List<MarbletypeHolder> coveredMarbles;
        public bool isActive;
        public ChainHighlightHandler _chainHiglightHandler;

        private void Start()
        {
            // Start and Init reuse the existing list when there is one and create it only when
            // none exists.
            if(coveredMarbles != null)
            {
                coveredMarbles.Clear();
            }
            else
            {
                coveredMarbles = new List<MarbletypeHolder>();
            }
        }

        public void Init()
        {
            triggerObject.SetActive(false);
            isActive = true;
            if (coveredMarbles != null)
            {
                coveredMarbles.Clear();
            }
            else
            {
                coveredMarbles = new List<MarbletypeHolder>();
            }
        }

        public override void RealActivatePower()
        {
            base.RealActivatePower();
            if (isActive)
            {
                print("power activated");
                triggerObject.SetActive(true);
                // Timers are paused here and unpaused in KillCoveredMarbles;
                // base.RealActivatePower has also scheduled RevertLock, which unpauses them after
                // delayTime.
                TimerUtility.PauseTimers();
            }
        }

        public void HandleMarbles(List<MarbletypeHolder> coveredMarbles)
        {
        }

        public void HighlightMarble(MarbletypeHolder marbler)
        {
            // The Contains check makes repeat trigger hits on the same marble a no-op, so each
            // marble is highlighted and killed once per activation.
            if (!coveredMarbles.Contains(marbler))
            {
                // The highlight handler takes a list, so the single marble is wrapped in one.
                var newMarb = new List<MarbletypeHolder>();
                newMarb.Add(marbler);
                _chainHiglightHandler.ManualHandleChain(newMarb);
                coveredMarbles.Add(marbler);
            }
        }

        public void KillCoveredMarbles()
        {
            foreach (var marb in coveredMarbles)
            {
                Cacheable<Death>.Cached[marb.gameObject].Kill(true);
            }
            // Cleared after the kills so the next activation starts with an empty record.
            coveredMarbles.Clear();

            TimerUtility.UnpauseTimers();
        }

        public void Deactivate()
        {
            triggerObject.SetActive(false);
            isActive = false;
        }

        
    }
}
