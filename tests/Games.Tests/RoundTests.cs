/*
 * Builds and starts a round, makes one chain of three matching pieces that is accepted and one
 * two-piece chain that is refused, runs 120 frames, then checks score, Supermix fill, timer,
 * survivors and that nothing threw.
 */
using Example;
using Xunit;

namespace Games.Tests {
	public class RoundTests : EngineTest {
		[Fact]
		public void RoundScoresTheMatchingChainAndChargesTheWrongOne() {
			var round = Round.Build();
			round.Start();
			Assert.Equal(9, round.Alive.Count);

			Assert.True(round.Chain(1, 1, 1));
			Assert.False(round.Chain(2, 4));
			round.RunFrames(120);

			Assert.Equal(30, round.Score.TotalScore);
			Assert.Equal(0.25f, round.Supermix.FillRatio, 3);
			Assert.InRange(round.Timer.RemainingTime, 57.9f, 58f);
			Assert.Equal(6, round.Alive.Count);
			Assert.Empty(UnityEngine.Host.Exceptions);
		}
	}
}
