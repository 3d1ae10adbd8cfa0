/*
 * If the player owns at least one of the item named by _itemId, extends the game timer's maximum
 * time by _value and spends one item. Otherwise it ends without making any change.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace Lantevia.Games
{
    [Category("HaloHalo")]
    public class HandleGameTimerBoostAction : ActionTask
    {
        public BBParameter<GameTimer> _gameTimer;
        public BBParameter<string> _itemId;
        public BBParameter<int> _value;

        protected override void OnExecute()
        {
            if(SIS.DBManager.GetPlayerData(_itemId.value).AsInt <= 0)
            {
                EndAction();
                return;
            }
            
            _gameTimer.value.ModifyMaxGameTime(_value.value);
            SIS.DBManager.IncrementPlayerData(_itemId.value, -1);
            
            EndAction();
        }
    }
}
