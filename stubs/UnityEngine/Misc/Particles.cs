// Stand-in of the Unity engine (UnityEngine): ParticleSystem and the legacy ParticleEmitter: no particles are
// made; they keep what is set and report whether they were played.
namespace UnityEngine
{
	public sealed partial class ParticleSystem : Component
	{
		bool m_Playing;
		bool m_Paused;

		public float startSize { get; set; } = 1f;
		public float startSpeed { get; set; } = 5f;
		public float startLifetime { get; set; } = 5f;
		public float startDelay { get; set; }
		public float startRotation { get; set; }
		public Color startColor { get; set; } = Color.white;
		public float gravityModifier { get; set; }
		public bool loop { get; set; } = true;
		public bool playOnAwake { get; set; } = true;
		public float duration { get; set; } = 5f;
		public float playbackSpeed { get; set; } = 1f;
		public float simulationSpeed { get; set; } = 1f;
		public float emissionRate { get; set; } = 10f;
		public bool enableEmission { get; set; } = true;
		public int maxParticles { get; set; } = 1000;
		public float time { get; set; }
		/// <summary>
		/// Always 0 here, since no particles are ever made; in Unity this counts the system's live
		/// particles.
		/// </summary>
		public int particleCount { get { return 0; } }
		public bool isPlaying { get { return m_Playing && !m_Paused; } }
		public bool isPaused { get { return m_Paused; } }
		public bool isStopped { get { return !m_Playing; } }
		public bool isEmitting { get { return isPlaying; } }

		public void Play() { Play(true); }
		public void Play(bool withChildren) { m_Playing = true; m_Paused = false; }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { m_Playing = false; m_Paused = false; }
		public void Pause() { Pause(true); }
		public void Pause(bool withChildren) { m_Paused = true; }
		public void Clear() { }
		public void Clear(bool withChildren) { }
		public void Simulate(float t) { Simulate(t, true, true); }
		public void Simulate(float t, bool withChildren) { Simulate(t, withChildren, true); }
		public void Simulate(float t, bool withChildren, bool restart) { time = restart ? t : time + t; }
		/// <summary>
		/// Adds nothing in this stub; Unity emits count particles at once.
		/// </summary>
		public void Emit(int count) { }
		/// <summary>
		/// Reports only whether Play was called without a later Stop, paused or not; Unity's
		/// IsAlive is true while particles live or emission goes on.
		/// </summary>
		public bool IsAlive() { return m_Playing; }
		public bool IsAlive(bool withChildren) { return m_Playing; }
		public int GetParticles(Particle[] particles) { return 0; }
		public void SetParticles(Particle[] particles, int size) { }

		public partial struct Particle
		{
			public Vector3 position { get; set; }
			public Vector3 velocity { get; set; }
			public float lifetime { get; set; }
			public float remainingLifetime { get; set; }
			public float startLifetime { get; set; }
			public float size { get; set; }
			public float startSize { get; set; }
			public float rotation { get; set; }
			public Color32 color { get; set; }
			public Color32 startColor { get; set; }
			public uint randomSeed { get; set; }
		}
	}

	public partial class ParticleEmitter : Component
	{
		public bool emit { get; set; } = true;
		public Vector3 localVelocity { get; set; }
		public Vector3 worldVelocity { get; set; }
		public float minSize { get; set; } = 0.1f;
		public float maxSize { get; set; } = 0.1f;
		public float minEnergy { get; set; } = 3f;
		public float maxEnergy { get; set; } = 3f;
		public float minEmission { get; set; } = 50f;
		public float maxEmission { get; set; } = 50f;
		public bool enabled { get; set; } = true;
		public int particleCount { get { return 0; } }
		public void Emit() { }
		public void Emit(int count) { }
		public void ClearParticles() { }
	}
}
