/*
 * When its power fires, finds the most common marble type among cached marbles that pass the
 * configured match filter, highlights every living marble of that type, waits delayTime seconds,
 * then kills them. isActive blocks a second run while the coroutine is in flight, and
 * base.RealActivatePower starts the shared Relic countdown that later unpauses timers and lifts
 * the blocker.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using DG.Tweening;

namespace Lantevia.Games
{
    public class ArnisRelic : Relic
    {
        List<MarbletypeHolder> allActiveMarbles = new List<MarbletypeHolder>();
        public bool isActive;
        public MarbleSpawner spawner;
        [SerializeField] private Data.IntVariable marbletMatchValueFilter;
        [SerializeField] private Marbletype[] marbleTypes;
        [SerializeField] private ChainHighlightHandler chainHighlightHandler;
        public UnityEvent onPowerActivated;

        private void Start()
        {
            isActive = true;
            allActiveMarbles = new List<MarbletypeHolder>();
        }

        public override void RealActivatePower()
        {
            if (isActive)
            {
                StartCoroutine(ArnisCoroutine());
            }
        }
        private IEnumerator ArnisCoroutine()
        {
            Debug.Log($"gem enlarge power activated");
            isActive = false;
            // Candidates are every cached marble whose type matches the filter asset's current
            // value, dead or alive.
            var activeMarbles = Cacheable<MarbletypeHolder>.Cached.Values.Where(mth => mth.Marbletype.Matches(marbletMatchValueFilter.Value));
            var chainables = activeMarbles.GroupBy(mt => mt.Marbletype);
            // Groups are sorted largest first, so a type with 7 matching marbles is considered
            // before one with 4; the first qualifying group's first element supplies the type to
            // clear.
            Marbletype highestCountMarbletype = chainables.OrderByDescending(g => g.Count()).First(g => g.Key).First().Marbletype;
            // Re-queries the cache and drops marbles whose Death component reports them dead, so
            // only live ones are highlighted and killed.
            var unhandledMarbles = Cacheable<MarbletypeHolder>.Cached.Values.Where(mth => mth.Marbletype.Matches(marbletMatchValueFilter.Value) && !Cacheable<Death>.Cached[mth.gameObject].IsDead);
            List<MarbletypeHolder> allMarbleToConvert = unhandledMarbles.Where(mth => mth.Marbletype.Matches(highestCountMarbletype)).ToList();

            chainHighlightHandler.ManualHandleChain(allMarbleToConvert);
            // The same delayTime is used here and again inside the base RevertLock, so the full
            // sequence spans two delays.
            var delay = new WaitForSeconds(delayTime);
            yield return delay;
            base.RealActivatePower();
            foreach (var marble in allMarbleToConvert)
            {
                // The type is checked again after the wait, so a marble whose type no longer
                // matches at that point is spared.
                if (marble.Marbletype.Matches(highestCountMarbletype))
                {
                    Cacheable<Death>.Cached[marble.gameObject].Kill(true);
                }
            }

            // Re-armed only after all kills are issued; listeners on onPowerActivated then learn
            // the power has finished.
            isActive = true;
            onPowerActivated.Invoke();
            yield break;
        }

        public override int GetFullMeterCount()
        {
            return manager._relicSettings.arnisFullMeterCount;
        }
    }
}
