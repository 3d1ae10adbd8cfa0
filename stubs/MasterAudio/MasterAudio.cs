// Stand-in for Master Audio (DarkTonic.MasterAudio): a sound device keeping its buses' state and the sounds asked for.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio {
	public class MasterAudio : MonoBehaviour {
		public class Bus {
			public readonly string Name;
			public float Volume = 1f;
			public bool Muted, Paused, Soloed, Stopped;
			internal float FadeFrom, FadeTo, FadeTime, FadeElapsed;
			internal bool Fading;

			internal Bus(string name) { Name = name; }
		}

		static MasterAudio _instance;
		readonly List<Bus> _buses = new List<Bus>();
		readonly List<string> _played = new List<string>();

		static MasterAudio Instance {
			get {
				if (_instance == null) _instance = new GameObject("[MasterAudio]").AddComponent<MasterAudio>();
				return _instance;
			}
		}

		// Host side: buses are made by the host, as the scene's Master Audio object would hold them.
		public static Bus AddBus(string busName) {
			var bus = new Bus(busName);
			Instance._buses.Add(bus);
			return bus;
		}

		public static Bus GetBus(string busName) {
			return Instance._buses.Find(b => b.Name == busName);
		}

		public static IList<string> PlayedSounds { get { return Instance._played.AsReadOnly(); } }

		public static List<string> RuntimeBusNames {
			get { return Instance._buses.ConvertAll(b => b.Name); }
		}

		/// <summary>
		/// Only records the group name, so nothing plays, and nothing is returned where Master
		/// Audio returns a PlaySoundResult.
		/// </summary>
		public static void PlaySound(string soundGroupName) { Instance._played.Add(soundGroupName); }
		public static void PlaySoundAndForget(string soundGroupName) { Instance._played.Add(soundGroupName); }

		public static void FadeBusToVolume(string busName, float newVolume, float fadeTime) {
			Bus bus = Find(busName);
			if (bus == null) return;
			bus.Fading = fadeTime > 0f;
			bus.FadeFrom = bus.Volume;
			bus.FadeTo = newVolume;
			bus.FadeTime = fadeTime;
			bus.FadeElapsed = 0f;
			if (!bus.Fading) bus.Volume = newVolume;
		}

		/// <summary>
		/// These bus calls only set flags, where Master Audio mutes, pauses, solos or stops the
		/// sounds playing on the bus.
		/// </summary>
		public static void MuteBus(string busName) { Bus b = Find(busName); if (b != null) b.Muted = true; }
		public static void PauseBus(string busName) { Bus b = Find(busName); if (b != null) b.Paused = true; }
		public static void SoloBus(string busName) { Bus b = Find(busName); if (b != null) b.Soloed = true; }

		public static void StopBus(string busName) { Bus b = Find(busName); if (b != null) b.Stopped = true; }

		static Bus Find(string busName) {
			Bus bus = GetBus(busName);
			if (bus == null) Debug.LogError("Bus '" + busName + "' not found.");
			return bus;
		}

		void Update() {
			foreach (Bus bus in _buses) {
				if (!bus.Fading) continue;
				bus.FadeElapsed += Time.deltaTime;
				bus.Volume = Mathf.Lerp(bus.FadeFrom, bus.FadeTo, bus.FadeElapsed / bus.FadeTime);
				bus.Fading = bus.FadeElapsed < bus.FadeTime;
			}
		}
	}
}
