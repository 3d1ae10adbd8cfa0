/*
 * Action with no agent type that calls the static LevelSettings.RestartCurrentWave and reports
 * success in the same execution.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;


namespace NodeCanvas.Tasks.CoreGameKit {
	using CoreGameKit = DarkTonic.CoreGameKit;

	[Category("CoreGameKit")]
    [Icon("CGT")]
	public class RestartCurrentWave : ActionTask {

        protected override void OnExecute()
        {
            CoreGameKit.LevelSettings.RestartCurrentWave();
            EndAction(true);
        }
    }
}
