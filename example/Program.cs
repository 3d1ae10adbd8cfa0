using System;
using UnityEngine;

namespace Example {
	/// <summary>
	/// The engine's part of one round: builds it, lets the marbles fall, feeds one matching and one wrong chain,
	/// runs two seconds and prints what came back.
	/// </summary>
	public static class Program {
		public static void Main() {
			UnityEngine.Random.InitState(1);
			var round = Round.Build();
			round.Start();
			Console.WriteLine("marbles on the board: " + round.Alive.Count);

			Console.WriteLine("chain 1-1-1 matched: " + round.Chain(1, 1, 1));
			Console.WriteLine("chain 2-4 matched:   " + round.Chain(2, 4));
			round.RunFrames(120);

			Console.WriteLine("score:         " + round.Score.TotalScore);
			Console.WriteLine("supermix fill: " + round.Supermix.FillRatio.ToString("0.00"));
			Console.WriteLine("time left:     " + round.Timer.RemainingTime.ToString("0.00") + " s");
			Console.WriteLine("marbles alive: " + round.Alive.Count);
		}
	}
}
