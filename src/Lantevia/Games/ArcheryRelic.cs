/*
 * Relic power that turns a share of the live marbles of one type into bombs. On activation it
 * gathers every cached marble whose type matches marbleMatchValue and whose Death component is not
 * dead. It then sends ON_BECOME_BOMB to a random percentage of them and asks the shuffle manager
 * to shuffle. The meter size comes from the relic settings on the manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using UnityEngine;

namespace Lantevia.Games {
    public class ArcheryRelic : Relic {
        [SerializeField]
        private ShuffleManager shuffleManager;
        public bool isActive;
        public MarbleSpawner spawner;
        public Marbletype bombType;
        [SerializeField]
        private Data.IntVariable marbleMatchValue;

        /// <summary>
        /// Working list, refilled from scratch on each activation.
        /// </summary>
        List<MarbletypeHolder> allActiveMarbles = new List<MarbletypeHolder>();

        // Use this for initialization
        void Start() {
            isActive = true;
            allActiveMarbles = new List<MarbletypeHolder>();
        }

        public override void RealActivatePower() {
            base.RealActivatePower();
            // The flag is cleared during the conversion and set back before returning, so it only
            // turns away calls made while a conversion is running.
            if (isActive) {
                Debug.Log("create bomb power activated");
                isActive = false;

                MarbletypeHolder[] fetchMarbles = Cacheable<MarbletypeHolder>.Cached.Values.Where(mth => mth.Marbletype.Matches(marbleMatchValue.Value) && 
                    !Cacheable<Death>.Cached[mth.gameObject].IsDead).ToArray();

                allActiveMarbles.Clear();
                foreach (var marble in fetchMarbles) {
                        allActiveMarbles.Add(marble);
                }

                int number = 0;
                if (allActiveMarbles.Count > 0) {
                    // Rounding up means any nonzero percentage converts at least one marble: 30
                    // percent of 7 marbles is 2.1, which becomes 3.
                    number = Mathf.CeilToInt((manager._relicSettings.bowMarbleConvertPercentage / 100f) * allActiveMarbles.Count);
                }

                if (number > 0) {
                    for (int i = 0; i < number; i++) {
                        int rand = UnityEngine.Random.Range(0, allActiveMarbles.Count);
                        var marble = allActiveMarbles[rand];
                        Cacheable<Death>.Cached[marble.gameObject].InvokeKillEvent("ON_BECOME_BOMB");
                        // Removing each chosen marble from the list means no marble is drawn
                        // twice.
                        allActiveMarbles.RemoveAt(rand);
                    }
                }

                // The shuffle runs even when no marble was converted.
                shuffleManager.ApplyShuffle();
                isActive = true;
            }
        }

        public override int GetFullMeterCount () {
	        return manager._relicSettings.bowFullMeterCount;
        }
    }
}
