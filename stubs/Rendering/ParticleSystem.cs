// A stand-in for the engine's particle system, not the engine: Play emits a few still particles at the
// object (when emission is on), Stop and a restarting Simulate remove them; particles do not move on
// their own. A system that does not loop stops, its particles gone, `duration` seconds after Play.
using System;

namespace UnityEngine
{
	public enum ParticleSystemSimulationSpace { Local = 0, World = 1, Custom = 2 }

	public class ParticleSystem : Component
	{
		public struct Particle
		{
			public Vector3 position, velocity;
			public float startSize;
		}

		public struct EmissionModule
		{
			readonly ParticleSystem ps;
			internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
			public bool enabled { get { return ps.emitting; } set { ps.emitting = value; } }
		}

		public float startSize = 1f;
		public Color startColor = Color.white;
		public bool loop = true;
		public float duration = 5f;
		bool emitting = true, playing;
		float playedat;
		Particle[] parts = new Particle[0];

		public EmissionModule emission => new EmissionModule(this);
		public bool isPlaying { get { Age(); return playing; } }
		public int particleCount { get { Age(); return parts.Length; } }
		public bool IsAlive() { Age(); return playing || parts.Length > 0; }

		void Age()
		{
			if (playing && !loop && Time.time >= playedat + duration) { playing = false; parts = new Particle[0]; }
		}

		public void Play(bool withChildren = true)
		{
			Each(withChildren, ps =>
			{
				ps.playing = true;
				ps.playedat = Time.time;
				if (!ps.emitting || ps.parts.Length > 0) return;
				ps.parts = new Particle[3];
				for (int i = 0; i < ps.parts.Length; i++) ps.parts[i] = new Particle { position = ps.transform.position, startSize = ps.startSize };
			});
		}

		public void Stop(bool withChildren = true)
		{
			Each(withChildren, ps => { ps.playing = false; ps.parts = new Particle[0]; });
		}

		// moves the particles on by t seconds and leaves the system paused
		public void Simulate(float t, bool withChildren, bool restart)
		{
			Each(withChildren, ps =>
			{
				ps.playing = false;
				Particle[] moved = restart ? new Particle[0] : (Particle[])ps.parts.Clone();
				for (int i = 0; i < moved.Length; i++) moved[i].position += moved[i].velocity * t;
				ps.parts = moved;
			});
		}

		public int GetParticles(Particle[] particles)
		{
			Age();
			int n = Math.Min(particles.Length, parts.Length);
			Array.Copy(parts, particles, n);
			return n;
		}

		public void SetParticles(Particle[] particles, int size)
		{
			parts = new Particle[size];
			Array.Copy(particles, parts, size);
		}

		void Each(bool withChildren, Action<ParticleSystem> act)
		{
			act(this);
			if (withChildren)
				foreach (ParticleSystem ps in gameObject.GetComponentsInChildren<ParticleSystem>())
					if (ps != this) act(ps);
		}
	}
}
