using UnityEngine;

namespace Lantevia.Games {
	/// <summary>
	/// The particle effect a marble type plays when it is matched.
	/// </summary>
	[CreateAssetMenu(menuName = "Config/ParticleConfig")]
	public class ParticleConfig : ScriptableObject {
		[SerializeField] private Transform _particlePrefab;

		public Transform ParticlePrefab { get { return _particlePrefab; } }
	}
}
