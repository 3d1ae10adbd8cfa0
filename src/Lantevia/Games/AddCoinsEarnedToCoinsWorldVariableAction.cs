/*
 * Adds the integer value of the earned-coins world variable onto the coins world variable, then
 * ends at once; both variables are looked up by the names held in blackboard strings.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.CoreGameKit;

namespace Lantevia.Games
{
    [Category("HaloHalo")]
    public class AddCoinsEarnedToCoinsWorldVariableAction : ActionTask
    {
        public BBParameter<string> _coinsWorldVariable;
        public BBParameter<string> _coinsEarnedWorldVariable;

        protected override void OnExecute()
        {   
            WorldVariableTracker.GetWorldVariable(_coinsWorldVariable.value).CurrentIntValue += WorldVariableTracker.GetWorldVariable(_coinsEarnedWorldVariable.value).CurrentIntValue;
            EndAction();
        }
    }
}
