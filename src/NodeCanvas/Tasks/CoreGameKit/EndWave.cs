/*
 * Action with no agent type that calls the static LevelSettings.EndWave and reports success in the
 * same execution.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;


namespace NodeCanvas.Tasks.CoreGameKit {
	using CoreGameKit = DarkTonic.CoreGameKit;

	[Category("CoreGameKit")]
    [Icon("CGT")]
	public class EndWave : ActionTask {

        protected override void OnExecute()
        {
            CoreGameKit.LevelSettings.EndWave();
            EndAction(true);
        }
    }
}
