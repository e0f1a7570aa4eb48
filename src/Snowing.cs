/*
 * Changes snowfall density at random: every 1 to 10 seconds it sets the particle emission rate to
 * a whole number from 500 to 1999.
 */
using UnityEngine;

public class Snowing : MonoBehaviour {
	private ParticleSystem _ps;
	private float _minNextTime = 1;
	private float _maxNextTime = 10;
	void Awake()
	{
		_ps = GetComponent<ParticleSystem>();
	}
	// Use this for initialization
	void Start () {
		Invoke("RandomSnowAmount", Random.Range(_minNextTime, _maxNextTime));
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void RandomSnowAmount()
	{
		var emission = _ps.emission;

		emission.rate = new ParticleSystem.MinMaxCurve(Random.Range(500, 2000));

		Invoke("RandomSnowAmount", Random.Range(_minNextTime, _maxNextTime));
	}
}
