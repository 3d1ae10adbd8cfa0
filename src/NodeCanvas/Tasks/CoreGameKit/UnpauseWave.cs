/*
 * Action with no agent type that calls the static LevelSettings.UnpauseWave and reports success in
 * the same execution.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;


namespace NodeCanvas.Tasks.CoreGameKit {
	using CoreGameKit = DarkTonic.CoreGameKit;

	[Category("CoreGameKit")]
    [Icon("CGT")]
	public class UnpauseWave : ActionTask {

        protected override void OnExecute()
        {
            CoreGameKit.LevelSettings.UnpauseWave();
            EndAction(true);
        }
    }
}
