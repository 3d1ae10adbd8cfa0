using System.Collections.Generic;

namespace ShockUI {
	public static class WeightedRandomizer {
		public static WeightedRandomizer<T> From<T>(Dictionary<T, int> weights) {
			return new WeightedRandomizer<T>(weights);
		}
	}

	/// <summary>
	/// Picks a key with chance proportional to its weight; a weight of 0 is never picked.
	/// </summary>
	public class WeightedRandomizer<T> {
		private readonly Dictionary<T, int> _weights;

		public WeightedRandomizer(Dictionary<T, int> weights) {
			_weights = weights;
		}

		public T TakeOne() {
			int total = 0;
			foreach (var pair in _weights) {
				total += pair.Value;
			}
			int roll = UnityEngine.Random.Range(0, total);
			foreach (var pair in _weights) {
				if (roll < pair.Value) {
					return pair.Key;
				}
				roll -= pair.Value;
			}
			return default(T);
		}
	}
}
