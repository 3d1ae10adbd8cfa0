/*
 * Starts an asynchronous load of a named level and watches each scene load. The main scene becomes
 * the active scene, and the action finishes once every additive scene listed in the level's
 * extension has loaded. It then sends loadedEvent to the agent if one is set, or otherwise ends.
 * The sceneLoaded handler is removed in OnStop.
 */
using MadLevelManager;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Lantevia.Games.PlayMakerActions
{

    [Category("HaloHalo")]
	public class MadLoadSceneAsynchAction:ActionTask<GraphOwner>
    {
		[RequiredField]
        public BBParameter<string> sceneName;
		public string loadedEvent;
		public List<MadLevelScene> additiveScenes;

		protected override void OnExecute()
		{
			SceneManager.sceneLoaded += OnSceneLoad;

			MadLevelConfiguration.Level level = MadLevelConfiguration.GetActive().FindLevelByName(sceneName.value);
			this.additiveScenes = new List<MadLevelScene>();

			if(level.extension != null)
			{
				this.additiveScenes.AddRange(level.extension.scenesAfter);
			}
			MadLevel.LoadLevelByNameAsync(this.sceneName.value);

		}

		protected override void OnStop()
		{
			SceneManager.sceneLoaded -= OnSceneLoad;
		}

		void OnSceneLoad(Scene scene, LoadSceneMode mode)
		{
			if(scene.name == MadLevelConfiguration.GetActive().FindLevelByName(sceneName.value).sceneName)
			{
				SceneManager.SetActiveScene(scene);
			}
			for(int i = 0; i < additiveScenes.Count; i++)
			{
				if(this.additiveScenes[i].scenePath == scene.path)
				{
					this.additiveScenes.RemoveAt(i);
				}
			}

			// With no extension scenes the list is empty, so the first scene load completes the
			// action.
			if(additiveScenes.Count == 0)
			{
				OnSceneLoaded();
			}
		}

		public void OnSceneLoaded()
		{
			if(!string.IsNullOrEmpty(loadedEvent)) agent.SendEvent(loadedEvent); else EndAction();
		}
    }
}
