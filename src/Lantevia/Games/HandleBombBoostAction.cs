/*
 * Spends one of a stored boost item and turns up to _bombCount randomly chosen marbles in the
 * spawner's queue into the bomb type. Queue slots that already hold a bomb are left out, and each
 * chosen index is dropped from the candidates so no slot is picked twice.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using System.Collections.Generic;

namespace Lantevia.Games {
	[Category("HaloHalo")]
	public class HandleBombBoostAction : ActionTask
    {
        public BBParameter<MarbleSpawner> _marbleSpawner;
        public BBParameter<string> _itemId;
        public BBParameter<int> _bombCount;
        public BBParameter<Marbletype> _bomb;
        
        private List<int> _indexList = new List<int>();

        protected override void OnExecute()
        {
            // With none of the item left, the action ends without charging anything or changing
            // the queue.
            if(SIS.DBManager.GetPlayerData(_itemId.value).AsInt <= 0)
            {
                EndAction();
                return;
            }
            SIS.DBManager.IncrementPlayerData(_itemId.value, -1);

            //get list of Marbletypes
            //picks random marble and change for bomb
            //make sure the bomb dont repeat
            List<Marbletype> marbleList = _marbleSpawner.value.MarbleQueue;
            for(int i = 0; i < marbleList.Count; i ++)
            {
                if(marbleList[i] != _bomb.value)
                    _indexList.Add(i);
            }
            
            for(int i = 0; i < _bombCount.value; i ++)
            {
                // Stops early when there are fewer non-bomb slots than requested bombs: 2
                // candidates with _bombCount 5 gives only 2 bombs.
                if(_indexList.Count == 0)
                    break;
                int randomIndex = _indexList[UnityEngine.Random.Range(0, _indexList.Count)];
                _marbleSpawner.value.ReplaceMarble(randomIndex, _bomb.value);
                _indexList.Remove(randomIndex);
            }
            _indexList.Clear();
            EndAction(true);
        }
    }
}
