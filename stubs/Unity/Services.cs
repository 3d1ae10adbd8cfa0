// Stand-in for Unity's services: Debug, PlayerPrefs, Resources, Input, Application and scene management.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine {
	public class UnityException : Exception {
		public UnityException(string message) : base(message) { }
	}

	public static class Debug {
		/// <summary>Every message logged, newest last, so the host can read what a script said.</summary>
		public static readonly List<string> Messages = new List<string>();
		public static void Log(object message) { Write("Log", message); }
		public static void LogWarning(object message) { Write("Warning", message); }
		public static void LogError(object message) { Write("Error", message); }
		public static void LogException(Exception e) { Write("Exception", e); }
		/// <summary>
		/// Only records the call in this stub; Unity pauses the editor here.
		/// </summary>
		public static void Break() { Write("Break", "Debug.Break"); }
		static void Write(string kind, object message) {
			Messages.Add(kind + ": " + message);
			// Plain logs are only kept in Messages and never printed, unlike Unity, which writes
			// every message to its log.
			if (kind != "Log") Console.Error.WriteLine(kind + ": " + message);
		}
	}

	/// <summary>Kept in memory for the life of the process, as a device's store would be between scenes.</summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> _values = new Dictionary<string, object>();
		public static bool HasKey(string key) { return _values.ContainsKey(key); }
		public static void DeleteAll() { _values.Clear(); }
		/// <summary>
		/// Does nothing here, since the values never leave memory; Unity writes them to disk.
		/// </summary>
		public static void Save() { }
		public static void SetInt(string key, int value) { _values[key] = value; }
		public static void SetFloat(string key, float value) { _values[key] = value; }
		public static void SetString(string key, string value) { _values[key] = value; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return _values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float defaultValue) { return _values.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return _values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
	}

	public static class Resources {
		static readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();
		/// <summary>The host's part: puts an asset where Load finds it, as a Resources folder would.</summary>
		public static void Add(string path, Object asset) { _assets[path] = asset; }
		public static Object Load(string path) { return _assets.TryGetValue(path, out var a) && a != null ? a : null; }
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
	}

	public enum KeyCode { None, A, D, I, O, Escape, Space, Return }

	public static class Input {
		public static bool GetKeyDown(KeyCode key) { return Host._keysDown.Contains(key); }
	}

	public static class Application {
		/// <summary>Every URL asked for; the host opens none of them.</summary>
		public static readonly List<string> OpenedUrls = new List<string>();
		public static void OpenURL(string url) { OpenedUrls.Add(url); }
		/// <summary>
		/// A fixed, writable field in this stub; in Unity, version is a read-only property taken
		/// from the player settings.
		/// </summary>
		public static string version = "1.0";
	}
}

namespace UnityEngine.SceneManagement {
	public enum LoadSceneMode { Single, Additive }

	public struct Scene {
		public string name { get; internal set; }
		public string path { get; internal set; }
		public bool isLoaded { get; internal set; }
	}

	/// <summary>Scenes are not files here: loading one records it as loaded and raises sceneLoaded.</summary>
	public static class SceneManager {
		static readonly List<Scene> _loaded = new List<Scene>();
		static Scene _active;
		public static event UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
		public static Scene GetActiveScene() { return _active; }
		public static bool SetActiveScene(Scene scene) { _active = scene; return scene.isLoaded; }
		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		/// <summary>
		/// Loads at once and raises sceneLoaded before returning, whereas Unity finishes such a
		/// load only on the next frame.
		/// </summary>
		public static void LoadScene(string sceneName, LoadSceneMode mode) {
			var name = System.IO.Path.GetFileNameWithoutExtension(sceneName);
			var scene = new Scene { name = name, path = sceneName.Contains("/") ? sceneName : "Assets/Scenes/" + name + ".unity", isLoaded = true };
			if (mode == LoadSceneMode.Single) _loaded.Clear();
			_loaded.Add(scene);
			if (mode == LoadSceneMode.Single) _active = scene;
			sceneLoaded?.Invoke(scene, mode);
		}
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) {
			LoadScene(sceneName, mode);
			return new AsyncOperation { isDone = true };
		}
	}
}
