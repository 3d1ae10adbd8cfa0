/*
 * Writes the score handler's total score into the integer value of the world variable named by the
 * blackboard string, then ends.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.CoreGameKit;

namespace Lantevia.Games
{
    [Category("HaloHalo")]
    public class SetScoreWorldVariableAction : ActionTask
    {
        public BBParameter<string> _worldVariable;
        public BBParameter<ScoreHandler> _scoreHandler;

        protected override void OnExecute()
        {   
            WorldVariableTracker.GetWorldVariable(_worldVariable.value).CurrentIntValue = _scoreHandler.value.TotalScore;
            EndAction();
        }
    }
}
