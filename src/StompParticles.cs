/*
 * Destroys its own object 0.1 seconds after the assigned particle system's duration has passed.
 */
using UnityEngine;

public class StompParticles : MonoBehaviour {
    public ParticleSystem Particles;
	// Use this for initialization
	void Start () {
        Invoke("DestroyParticles", Particles.duration + .1f);
	}
	
	void DestroyParticles () {
        Destroy(gameObject);
	}
}
