// Stand-in for Core GameKit's waves, killables and spawners (DarkTonic.CoreGameKit).
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.CoreGameKit {
	// The level's wave state: which wave runs, whether it is paused, and how long it has run (with the frames).
	public class LevelSettings : MonoBehaviour {
		static LevelSettings _instance;
		int _wave;
		bool _paused;
		float _waveTime;

		static LevelSettings Instance {
			get {
				if (_instance == null) _instance = new GameObject("[LevelSettings]").AddComponent<LevelSettings>();
				return _instance;
			}
		}

		public static int CurrentWave { get { return Instance._wave; } }
		public static bool IsWavePaused { get { return Instance._paused; } }
		public static float WaveElapsedTime { get { return Instance._waveTime; } }

		public static void EndWave() {
			Instance._wave++;
			Instance._waveTime = 0f;
		}

		public static void PauseWave() { Instance._paused = true; }
		public static void UnpauseWave() { Instance._paused = false; }
		public static void RestartCurrentWave() { Instance._waveTime = 0f; }

		void Update() {
			if (!_paused) _waveTime += Time.deltaTime;
		}
	}

	public static class TriggeredSpawner {
		public enum EventType { Both }
	}

	public class Killable : MonoBehaviour {
		public int currentHitPoints = 1;
		public bool isInvincible;
		float _invincibleLeft;

		public void TakeDamage(int damagePoints) {
			if (isInvincible) return;
			currentHitPoints -= damagePoints;
			if (currentHitPoints <= 0) DestroyKillable("Destroyed", false);
		}

		public void TemporaryInvincibility(float seconds) {
			isInvincible = true;
			_invincibleLeft = seconds;
		}

		/// <summary>
		/// Ignores both arguments and destroys the object at once, where Core GameKit's Killable
		/// waits out its death delay unless skipDeathDelay is set and then despawns it.
		/// </summary>
		public void DestroyKillable(string scenarioName, bool skipDeathDelay) { Destroy(gameObject); }

		// Despawning hands the object back (deactivated) instead of destroying it.
		public void Despawn(TriggeredSpawner.EventType eventType) { gameObject.SetActive(false); }

		void Update() {
			if (!isInvincible) return;
			_invincibleLeft -= Time.deltaTime;
			if (_invincibleLeft <= 0f) isInvincible = false;
		}
	}

	public class WaveSyncroPrefabSpawner : MonoBehaviour {
		public Transform itemPrefab;
		public readonly List<Transform> SpawnedItems = new List<Transform>();

		public Transform SpawnOneItem() {
			Transform item = Instantiate(itemPrefab);
			item.position = transform.position;
			item.rotation = transform.rotation;
			SpawnedItems.Add(item);
			return item;
		}
	}
}
