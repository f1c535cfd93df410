/*
 * Starts and stops an effect through either a ParticleSystem or an array of legacy
 * ParticleEmitters, never both.
 */
using UnityEngine;

public class ParticleController : MonoBehaviour
{
	private ParticleSystem _particleSystem;
    public ParticleEmitter[] emitters;

	private void Start()
	{
        // The ParticleSystem is looked up only when emitters is null or empty. A non-empty array
        // leaves it null, so play and stop toggle emit on every emitter instead.
        if (emitters != null)
        {
            if (emitters.Length == 0)
            {
                _particleSystem = particleSystem;
            }
        }
        else
        {
            _particleSystem = particleSystem;
        }
	}
	
	public void playParticleEffect()
	{
		if( _particleSystem != null ){
			_particleSystem.Play();
		}
        else
        {
            for (int x = 0; x < emitters.Length; x++)
            {
                emitters[x].emit = true;
            }
        }
	}
	
	public void stopParticleEffect()
	{
		if( _particleSystem != null ){
			_particleSystem.Stop();
		}
        else
        {
            for (int x = 0; x < emitters.Length; x++)
            {
                emitters[x].emit = false;
            }
        }
	}
}
