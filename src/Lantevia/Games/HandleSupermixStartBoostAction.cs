/*
 * When the stored count of the boost item is positive, adds the supermix counter's full maximum to
 * the counter and spends one item. With none owned it only ends.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace Lantevia.Games {
	[Category("HaloHalo")]
	public class HandleSupermixStartBoostAction : ActionTask
    {
        public BBParameter<SupermixManager> _supermixManager;
        public BBParameter<string> _itemId;

        protected override void OnExecute()
        {
            if(SIS.DBManager.GetPlayerData(_itemId.value).AsInt <= 0)
            {
                EndAction();
                return;
            }
            
            _supermixManager.value.AddCounter(_supermixManager.value.MaxCounter);
            SIS.DBManager.IncrementPlayerData(_itemId.value, -1);

            EndAction();
        }
    }
}
