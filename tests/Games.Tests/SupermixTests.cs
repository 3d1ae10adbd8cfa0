/*
 * Tests the supermix meter through a built round. The Build helper gives every tile type a charge
 * of 20, sets up a 100-point meter that lasts five seconds with a chosen penalty for invalid
 * matches, counts start and end events and starts the round. The tests then drive chains and
 * frames and read the counter, fill ratio and events. They also run boost actions against stored
 * item counts, check the particle controller's play, stop and reset sequence, and check the bar
 * image swap.
 */
using Example;
using Lantevia.Games;
using SIS;
using SimpleJSON;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

namespace Games.Tests {
	public class SupermixTests : EngineTest {
		Round round;
		int started, ended;

		/// <summary>
		/// mult chooses whether an invalid chain multiplies the counter by points or adds points to
		/// it; with the defaults an invalid chain subtracts 5.
		/// </summary>
		SupermixManager Build(bool mult = false, float points = -5f) {
			round = Round.Build();
			foreach (var type in round.Types) Host.SetField(type, "_supermixCharge", 20f);
			var config = ScriptableObject.CreateInstance<SupermixManagerConfig>();
			Host.SetField(config, "_maxCounter", 100f);
			Host.SetField(config, "_supermixDuration", 5f);
			Host.SetField(config, "_pointsOnInvalidMatch", points);
			Host.SetField(config, "_multOnInvalidMatch", mult);
			var s = round.Supermix;
			s.Initialize(config);
			s.OnSupermixStarted = new UnityEvent();
			s.OnSupermixStarted.AddListener(() => started++);
			s.OnSupermixEnded = new UnityEvent();
			s.OnSupermixEnded.AddListener(() => ended++);
			round.Start();
			return s;
		}

		[Fact]
		public void ChainChargesStartASupermixThatDrainsOverItsDuration() {
			var s = Build();
			Assert.Throws<UnityException>(() => s.Initialize(null));
			round.Chain(1, 1, 1);
			// Three tiles at a charge of 20 each give 60.
			Assert.Equal(60, s.Counter);
			round.Chain(2, 2, 2);
			// A second three-tile chain takes the counter to 120, past the 100 maximum, so the
			// supermix starts once.
			Assert.Equal(1, started);
			round.RunFrames(60);
			// Sixty frames drain one fifth of the meter over its five-second duration, leaving
			// 0.8.
			Assert.Equal(0.8f, s.FillRatio, 2);
			// A two-tile chain is rejected.
			Assert.False(round.Chain(4, 4));
			round.Chain(4, 4, 4);
			TimerUtility.PauseTimers();
			round.RunFrames(60);
			// The fill is still 0.8. Neither chain changed the counter during the supermix, and
			// paused timers stop the drain.
			Assert.Equal(0.8f, s.FillRatio, 2);
			TimerUtility.UnpauseTimers();
			round.RunFrames(90);
			// Ninety more frames drain another 0.3, half as much again as the sixty frames before,
			// leaving 0.5.
			Assert.Equal(0.5f, s.FillRatio, 2);
			Assert.Equal(0, ended);
			// 160 frames outlast the remaining drain, so the counter reaches zero, the supermix
			// ends and the end event fires exactly once.
			round.RunFrames(160);
			Assert.Equal(0, s.Counter);
			Assert.False(s.IsSupermix);
			Assert.Equal(1, ended);
		}

		/// <summary>
		/// Starting from 60, the additive case gives 60 - 5 = 55 and the multiplying case gives 60
		/// * 0.5 = 30.
		/// </summary>
		[Theory]
		[InlineData(false, -5f, 55)]
		[InlineData(true, 0.5f, 30)]
		public void AWrongChainAddsOrScalesTheCounter(bool mult, float points, int expected) {
			var s = Build(mult, points);
			round.Chain(1, 1, 1);
			Assert.False(round.Chain(2, 4));
			Assert.Equal(expected, s.Counter);
		}

		/// <summary>
		/// Each boost applies only when its item count is above zero, and then it uses up one item.
		/// The start boost fills the meter to 100 and starts the supermix, and the timer boost adds
		/// 3 seconds to the 5-second duration.
		/// </summary>
		[Theory]
		[InlineData(0)]
		[InlineData(2)]
		public void BoostsFillAndLengthenTheSupermixOnlyWhenOwned(int owned) {
			var s = Build();
			DBManager.SetPlayerData("start", new JSONData(owned));
			DBManager.SetPlayerData("time", new JSONData(owned));
			new HandleSupermixStartBoostAction { _supermixManager = s, _itemId = "start" }.Execute(s);
			new HandleSupermixTimerBoostAction { _supermixManager = s, _itemId = "time", _value = 3 }.Execute(s);
			Assert.Equal(owned > 0, s.IsSupermix);
			Assert.Equal(owned > 0 ? 100 : 0, s.Counter);
			Assert.Equal(owned > 0 ? 8f : 5f, s.SupermixDuration);
			Assert.Equal(owned > 0 ? 1 : 0, DBManager.GetPlayerData("start").AsInt);
			Assert.Equal(owned > 0 ? 1 : 0, DBManager.GetPlayerData("time").AsInt);
		}

		/// <summary>
		/// Builds a particle system whose anchored y and horizontal shape scale are the values the
		/// controller is later checked to restore.
		/// </summary>
		static ParticleSystem Particles(float y, float width) {
			var go = new GameObject("Particles");
			go.AddComponent<RectTransform>().anchoredPosition = new Vector2(0, y);
			var system = go.AddComponent<ParticleSystem>();
			var shape = system.shape;
			shape.scale = new Vector3(width, 1, 1);
			return system;
		}

		[Fact]
		public void ParticlesPlayTheirSequenceAndTheBarSwapsForTheHero() {
			var go = new GameObject("Supermix");
			// The object stays inactive until the three systems are assigned, so the controller's
			// activation code sees them.
			go.SetActive(false);
			var c = go.AddComponent<SupermixParticleController>();
			var bottom = Particles(0, 4);
			var left = Particles(100, 1);
			var right = Particles(80, 1);
			Host.SetField(c, "_bottomParticleSystem", bottom);
			Host.SetField(c, "_leftParticleSystem", left);
			Host.SetField(c, "_rightParticleSystem", right);
			go.SetActive(true);
			// On activation the bottom width collapses to zero and the side systems move to their
			// negated y.
			Assert.Equal(0f, bottom.shape.scale.x);
			Assert.Equal(-100f, left.transform.localPosition.y);
			c.Play();
			RunFrames(60);
			Assert.True(bottom.isPlaying && left.isPlaying && right.isPlaying);
			// After sixty frames the bottom width is 2, halfway back to its built 4.
			Assert.Equal(2f, bottom.shape.scale.x, 2);
			c.Stop();
			RunFrames(60);
			Assert.False(bottom.isPlaying || left.isPlaying || right.isPlaying);
			// Stop halts all three systems but leaves the width where it was.
			Assert.Equal(2f, bottom.shape.scale.x, 2);
			c.Play();
			// A second Play runs the sequence on from there until the width and the side positions
			// return to their built values.
			RunFrames(200);
			Assert.Equal(4f, bottom.shape.scale.x);
			Assert.Equal(100f, left.transform.localPosition.y);
			Assert.Equal(80f, right.transform.localPosition.y);

			var bars = new[] { new GameObject("Plain"), new GameObject("Hero") };
			var s = new GameObject("Bar").AddComponent<SupermixManager>();
			s.barImages = bars;
			// Passing true shows the second bar object and hides the first; false reverses that.
			s.SwapBaganiBarImage(true);
			Assert.True(!bars[0].activeSelf && bars[1].activeSelf);
			s.SwapBaganiBarImage(false);
			Assert.True(bars[0].activeSelf && !bars[1].activeSelf);
		}
	}
}
