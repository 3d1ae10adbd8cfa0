/*
 * Spends one of the boost item, if any is owned, to lengthen the supermix duration by _value. A
 * zero or negative stored count leaves both the duration and the item count unchanged.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace Lantevia.Games {
	[Category("HaloHalo")]
	public class HandleSupermixTimerBoostAction : ActionTask
    {
        public BBParameter<SupermixManager> _supermixManager;
        public BBParameter<string> _itemId;
        public BBParameter<int> _value;

        protected override void OnExecute()
        {
            if(SIS.DBManager.GetPlayerData(_itemId.value).AsInt <= 0)
            {
                EndAction();
                return;
            }
            
            _supermixManager.value.SupermixDuration += _value.value;
            SIS.DBManager.IncrementPlayerData(_itemId.value, -1);
            
            EndAction();
        }
    }
}
