/*
 * Caches the object's particle system and plays it when PlayShotEffect is called.
 */
using UnityEngine;

public class ShotParticle : MonoBehaviour {
    private ParticleSystem ps;

    void Awake()
    {
        ps = GetComponent<ParticleSystem>();
    }

    public void PlayShotEffect()
    {
        ps.Play();
    }
}
