using System;
using System.Collections.Generic;
using UnityEngine;

namespace Lantevia.Games {
	/// <summary>
	/// Judges a chain the player drew. It matches when it is at least _minLength long, every marble
	/// matches the first marble's type and each step is within that type's MatchRadius.
	/// </summary>
	[CreateAssetMenu(menuName = "Config/ChainMethod")]
	public class ChainMethod : ScriptableObject {
		/// <summary>
		/// Raised once per attempt with the matched type, or Marbletype.Null for no match.
		/// </summary>
		public static event Action<Marbletype> OnMatchAttempt;

		[SerializeField] private int _minLength = 3;

		/// <summary>
		/// Returns whether the chain matches; bomb is the marble the match turned into a bomb, if
		/// any.
		/// </summary>
		public bool TryMatch(List<MarbletypeHolder> chain, out MarbletypeHolder bomb) {
			bomb = null;
			Marbletype first = chain[0].Marbletype;
			bool isMatch = IsMatch(chain, first);
			if (isMatch) {
				bomb = HandleMatch(chain);
			}
			OnMatchAttempt?.Invoke(isMatch ? first : Marbletype.Null);
			return isMatch;
		}

		protected virtual MarbletypeHolder HandleMatch(List<MarbletypeHolder> chain) {
			return null;
		}

		private bool IsMatch(List<MarbletypeHolder> chain, Marbletype first) {
			if (chain.Count < _minLength) {
				return false;
			}
			for (int i = 0; i < chain.Count; i++) {
				if (!chain[i].Marbletype.Matches(first)) {
					return false;
				}
				if (i > 0 && Vector3.Distance(chain[i - 1].transform.position, chain[i].transform.position) > first.MatchRadius) {
					return false;
				}
			}
			return true;
		}
	}
}
