// Stand-in for Mad Level Manager (MadLevelManager): a level configuration whose levels load their scene and after-scenes.
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace MadLevelManager {
	public class MadLevelScene {
		public string scenePath;
	}

	public class MadLevelExtension {
		public List<MadLevelScene> scenesAfter = new List<MadLevelScene>();
	}

	public class MadLevelConfiguration {
		public class Level {
			public string name;
			public string sceneName;
			public MadLevelExtension extension;
		}

		static MadLevelConfiguration _active;
		public List<Level> levels = new List<Level>();

		public static MadLevelConfiguration GetActive() { return _active; }

		// Host side: makes a configuration the active one.
		public static void SetActive(MadLevelConfiguration configuration) { _active = configuration; }

		public Level FindLevelByName(string levelName) { return levels.Find(l => l.name == levelName); }
	}

	public static class MadLevel {
		public static void LoadLevelByNameAsync(string levelName) {
			MadLevelConfiguration.Level level = MadLevelConfiguration.GetActive().FindLevelByName(levelName);
			SceneManager.LoadSceneAsync(level.sceneName, LoadSceneMode.Single);
			if (level.extension == null) return;
			foreach (MadLevelScene scene in level.extension.scenesAfter) SceneManager.LoadSceneAsync(scene.scenePath, LoadSceneMode.Additive);
		}
	}
}
