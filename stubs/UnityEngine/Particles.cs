// Stand-in for Unity's particles (ParticleSystem, legacy ParticleEmitter): whether they play is kept; nothing is emitted.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}
}
