using UnityEngine;

/// <summary>
/// Removes its own object once the attached particle effect has finished.
/// </summary>
public class DestroyParticles : MonoBehaviour
{
	private ParticleSystem thisParticleSystem;
    
    // Use this for initialization
    void Start()
	{
		thisParticleSystem = GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    void Update()
    {
		// Polled every frame; assumes a ParticleSystem sits on this object, otherwise this throws
		// each frame.
		if (thisParticleSystem.isPlaying)
			return;

		// Runs only once the system has stopped playing, so a looping effect never stops and is
		// never removed.
		Destroy(gameObject);
    }
}
