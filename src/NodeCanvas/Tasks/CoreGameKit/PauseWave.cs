/*
 * Action with no agent type that calls the static LevelSettings.PauseWave and reports success in
 * the same execution.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;


namespace NodeCanvas.Tasks.CoreGameKit {
	using CoreGameKit = DarkTonic.CoreGameKit;

	[Category("CoreGameKit")]
    [Icon("CGT")]
	public class PauseWave : ActionTask {

        protected override void OnExecute()
        {
            CoreGameKit.LevelSettings.PauseWave();
            EndAction(true);
        }
    }
}
