using CodeStage.AntiCheat.ObscuredTypes;
using SIS;
using Subscription;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Games.Tests {
	/// <summary>
	/// Each test starts on an empty engine: no objects, clocks at zero, empty device stores and a fresh server.
	/// </summary>
	public abstract class EngineTest {
		protected EngineTest() {
			Host.Reset();
			Time.timeScale = 1;
			PlayerPrefs.DeleteAll();
			ObscuredPrefs.DeleteAll();
			DBManager.Clear();
			SubscriptionServer.Reset();
			Debug.Messages.Clear();
		}

		protected static void RunFrames(int count, float seconds = 1f / 60f) {
			for (int i = 0; i < count; i++) Host.RunFrame(seconds);
		}
	}
}
