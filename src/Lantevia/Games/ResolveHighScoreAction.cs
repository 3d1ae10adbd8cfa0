/*
 * Compares the score world variable with the high-score world variable. On a new record it updates
 * the high score and saves it to PlayerPrefs under the HighScore key.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.CoreGameKit;

namespace Lantevia.Games
{
    [Category("HaloHalo")]
    public class ResolveHighScoreAction : ActionTask
    {
        public BBParameter<string> _scoreWorldVariable;
        public BBParameter<string> _highScoreWorldVariable;

        private string prefsKey = "HighScore";

        protected override void OnExecute()
        {   
            InGameWorldVariable scoreWorldVariable = WorldVariableTracker.GetWorldVariable(_scoreWorldVariable.value);
            InGameWorldVariable highScoreWorldVariable = WorldVariableTracker.GetWorldVariable(_highScoreWorldVariable.value);

            // The test is strictly greater, so a tie leaves both the variable and PlayerPrefs
            // unchanged; for example, 120 against 120 changes nothing.
            if(scoreWorldVariable.CurrentIntValue > highScoreWorldVariable.CurrentIntValue) {
                highScoreWorldVariable.CurrentIntValue = scoreWorldVariable.CurrentIntValue;
                PlayerPrefs.SetInt(prefsKey, highScoreWorldVariable.CurrentIntValue);
            }
            
            EndAction();
        }
    }
}
