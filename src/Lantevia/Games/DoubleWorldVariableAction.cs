/*
 * Doubles, in place, the integer value of the world variable named by the blackboard string, then
 * ends in the same frame.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.CoreGameKit;

namespace Lantevia.Games
{
    [Category("HaloHalo")]
    public class DoubleWorldVariableAction : ActionTask
    {
        public BBParameter<string> _worldVariable;

        protected override void OnExecute()
        {   
            WorldVariableTracker.GetWorldVariable(_worldVariable.value).CurrentIntValue *= 2;
            EndAction();
        }
    }
}
