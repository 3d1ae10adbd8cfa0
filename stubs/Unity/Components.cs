// Stand-in for Unity's rendering, physics and animation components; nothing is drawn, their state is kept.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Sprite : Object { }

	public class Shader : Object {
		/// <summary>
		/// Never null, unlike Unity's, which gives null for an unknown name.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object {
		readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
		public Shader shader;
		public Color color = Color.white;
		public Material(Shader shader) { this.shader = shader; name = shader?.name; }
		public float GetFloat(string property) { return _floats.TryGetValue(property, out var v) ? v : 0; }
		public void SetFloat(string property, float value) { _floats[property] = value; }
	}

	public class RenderTexture : Object {
		/// <summary>The material last drawn into this texture.</summary>
		public Material drawnWith;
	}

	public static class Graphics {
		/// <summary>
		/// Only records mat; Unity draws source through it, onto the screen for a null dest.
		/// </summary>
		public static void Blit(RenderTexture source, RenderTexture dest, Material mat) { if (dest != null) dest.drawnWith = mat; }
	}

	public class Camera : Behaviour { }

	public class Renderer : Component {
		public bool enabled = true;
		public Material material;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class SpriteMask : Behaviour {
		public Sprite sprite;
	}

	public class Collider2D : Behaviour { }

	public class Animator : Behaviour {
		/// <summary>Triggers set and not yet consumed, in order.</summary>
		public readonly List<string> Triggers = new List<string>();
		public float playbackTime;
		public void SetTrigger(string name) { if (!Triggers.Contains(name)) Triggers.Add(name); }
		public void ResetTrigger(string name) { Triggers.Remove(name); }
	}

	/// <summary>Particles are emitted at the shape's position and live for startLifetime seconds of frames.</summary>
	public class ParticleSystem : Component {
		public struct Particle {
			public Vector3 position;
			public float remainingLifetime;
		}
		public struct ShapeModule {
			internal ParticleSystem _system;
			public Vector3 scale { get { return _system._shapeScale; } set { _system._shapeScale = value; } }
		}

		internal Vector3 _shapeScale = Vector3.one;
		readonly List<Particle> _particles = new List<Particle>();
		bool _playing;
		public float startLifetime = 1;
		public int emitCount = 10;

		public ShapeModule shape { get { return new ShapeModule { _system = this }; } }
		public bool isPlaying { get { return _playing; } }
		float _lastAged;

		void Age() {
			var dt = Time.time - _lastAged;
			_lastAged = Time.time;
			for (int i = _particles.Count - 1; i >= 0; i--) {
				var p = _particles[i];
				p.remainingLifetime -= dt;
				if (p.remainingLifetime <= 0) _particles.RemoveAt(i); else _particles[i] = p;
			}
		}

		public void Play() {
			Age();
			_playing = true;
			// Each call adds another burst, even while playing; Unity's Play leaves a playing
			// system as it is.
			for (int i = 0; i < emitCount; i++) _particles.Add(new Particle { position = transform.position, remainingLifetime = startLifetime });
		}
		public void Play(bool withChildren) { Play(); }
		public void Stop() { _playing = false; }
		public void Stop(bool withChildren) { Stop(); }
		public bool IsAlive() { Age(); return _particles.Count > 0; }
		public int GetParticles(Particle[] particles) {
			Age();
			int n = Math.Min(particles.Length, _particles.Count);
			for (int i = 0; i < n; i++) particles[i] = _particles[i];
			return n;
		}
		public void SetParticles(Particle[] particles, int size) {
			// Only overwrites existing particles; Unity replaces the whole set to match size.
			for (int i = 0; i < size && i < _particles.Count; i++) _particles[i] = particles[i];
		}
	}
}
