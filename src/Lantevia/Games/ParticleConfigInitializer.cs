using UnityEngine;

namespace Lantevia.Games {
	/// <summary>
	/// Sits on a pooled particle prefab and starts its system once it is spawned for a marble.
	/// </summary>
	public class ParticleConfigInitializer : Cacheable<ParticleConfigInitializer> {
		[SerializeField] private ParticleSystem _particleSystem;

		/// <summary>
		/// The config names only the prefab, which is this object, so playing is all that is left.
		/// </summary>
		public void InitializeParticles(ParticleConfig config) {
			_particleSystem.Play();
		}
	}
}
