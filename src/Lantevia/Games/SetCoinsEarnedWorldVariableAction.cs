/*
 * Copies the coin handler's current coin count into the integer value of the named world variable
 * and ends immediately.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.CoreGameKit;

namespace Lantevia.Games
{
    [Category("HaloHalo")]
    public class SetCoinsEarnedWorldVariableAction : ActionTask
    {
        public BBParameter<string> _worldVariable;
        public BBParameter<CoinHandler> _coinHandler;

        protected override void OnExecute()
        {   
            WorldVariableTracker.GetWorldVariable(_worldVariable.value).CurrentIntValue = _coinHandler.value.CoinCount;
            EndAction();
        }
    }
}
