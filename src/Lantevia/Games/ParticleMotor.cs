/*
 * Pulls a ParticleSystem's live particles toward a point. Awake sizes a buffer of _particleCount
 * particles. MoveParticlesTo copies the current particles into that buffer and starts one
 * one-second DOTween per particle. StartTween is a coroutine path that lerps each particle toward
 * the target every frame until all are within _threshold. In both paths the buffer is written back
 * to the system so the moves show.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine;
using DG.Tweening;
using PathologicalGames;

namespace Lantevia.Games {
    public class ParticleMotor : MonoBehaviour {
	    private static TweenCallback tk;

	    [SerializeField]
	    private ParticleSystem _particleSystem;
	    [SerializeField]
	    private int _particleCount;
	    [SerializeField]
	    private float _speedScale;
	    [SerializeField]
	    private float _threshold;

	    private ParticleSystem.Particle[] particles;

	    private void Awake () {
		    // GetParticles fills at most the buffer length, so particles beyond _particleCount are
		    // never moved.
		    particles = new ParticleSystem.Particle[_particleCount];
	    }

	    private void Update () {
		    // The A key moves the particles to the world origin.
		    if (Input.GetKeyDown(KeyCode.A)) {
			    MoveParticlesTo(Vector3.zero);
		    }

		    if (Input.GetKeyDown(KeyCode.D)) {
			    foreach (var particle in particles) {
				    Debug.Log("Test");
			    }
		    }
	    }

	    public void MoveParticlesTo (Vector3 pos) {
		    int count = _particleSystem.GetParticles(particles);
		    for (int i = 0; i < count; i++) {
			    // Per-iteration copy for the closures; capturing i directly would make every tween
			    // see the final loop value.
			    int index = i;
			    // Each step is written into the buffer and back to the system with SetParticles.
			    DOTween.To(() => particles[index].position, x => { particles[index].position = x; _particleSystem.SetParticles(particles, count); }, pos, 1f)
			    .OnComplete( () => { Debug.Break(); } );
		    }
	    }

	    private IEnumerator StartTween (Vector3 pos) {
		    int count = _particleSystem.GetParticles(particles);
		    // Checked before each frame's step; the loop ends once every particle is within
		    // _threshold.
		    while (!IsAllParticlesAtTarget(pos, count)) {
			    for (int i = 0; i < count; i++) {
				    float distance = Vector3.Distance(pos, particles[i].position);
				    if (distance > _threshold) {
					    // Each frame covers deltaTime / 2 × _speedScale of the remaining distance:
					    // at 60 fps with a scale of 6 that is 5 percent, so motion slows near the
					    // target.
					    particles[i].position = Vector3.Lerp(particles[i].position, pos, (Time.deltaTime / 2f) * _speedScale);
				    }
			    }
			    
			    _particleSystem.SetParticles(particles, count);

			    yield return null;
		    }
		    Debug.Log("Particles at target!");
	    }

	    /// <summary>
	    /// Returns true when count is zero.
	    /// </summary>
	    private bool IsAllParticlesAtTarget (Vector3 pos, int count) {
		    for (int i = 0; i < count; i++) {
			    float distance = Vector3.Distance(pos, particles[i].position);
			    if (distance > _threshold) {
				    return false;
			    }
		    }
		    return true;
	    }
    } // ParticleMotor class
} // namespace Lantevia.Games
