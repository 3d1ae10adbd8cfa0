/*
 * Collects every pooled, living marble of the given type and hands them to the round-end bomb
 * handler to play its effect. The action then keeps running until that handler reports it has
 * stopped.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using PathologicalGames;
using System.Collections.Generic;
using System.Linq;

namespace Lantevia.Games {
	[Category("HaloHalo")]
	public class KillMarblesSequentiallyAction : ActionTask
    {
        public BBParameter<float> _delay;
        public BBParameter<float> _interval;
        public BBParameter<string> _poolName;
        public BBParameter<Marbletype> _marbletype;
        public BBParameter<RoundEndBombHandler> _roundEndBombHandler;

        private int loopCount;

        private IEnumerable<MarbletypeHolder> bombs;

        protected override void OnExecute()
        {
            loopCount = 0;

            // Where is lazy, so this filter runs when the handler enumerates the sequence, not at
            // this line.
            bombs = Cacheable<MarbletypeHolder>.Cached.Values.Where(mth => 
                {return PoolManager.Pools[_poolName.value].IsSpawned(mth.transform) && mth.Marbletype == _marbletype.value 
                    && !Cacheable<Death>.Cached[mth.gameObject].IsDead;});

            _roundEndBombHandler.value.PlayEffect(bombs);
        }

        protected override void OnUpdate()
        {
            // The handler is first checked after _delay, then once every _interval. With a delay
            // of 1 and an interval of 0.5, checks fall at 1, 1.5 and 2 seconds until IsRunning
            // turns false.
            if(elapsedTime < _delay.value + _interval.value * loopCount)
                return;

            if(!_roundEndBombHandler.value.IsRunning)
            {
                EndAction();
                return;
            }

            loopCount++;
        }
    }
}
