using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Lantevia.Games {
	/// <summary>
	/// Sets off the bombs left at the round's end one after another.
	/// </summary>
	public class RoundEndBombHandler : MonoBehaviour {
		[SerializeField] private float _interval = 0.2f;

		public bool IsRunning { get; private set; }

		/// <summary>
		/// Takes the bombs as they are now; one already dead when its turn comes is skipped.
		/// </summary>
		public void PlayEffect(IEnumerable<MarbletypeHolder> bombs) {
			IsRunning = true;
			StartCoroutine(KillSequentially(bombs.ToList()));
		}

		private IEnumerator KillSequentially(List<MarbletypeHolder> bombs) {
			foreach (MarbletypeHolder bomb in bombs) {
				Death death = Cacheable<Death>.Cached[bomb.gameObject];
				if (!death.IsDead) {
					death.Kill(true);
					yield return new WaitForSeconds(_interval);
				}
			}
			IsRunning = false;
		}
	}
}
