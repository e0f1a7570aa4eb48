using UnityEngine;

public class PresentCatcher : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Only objects named exactly "present" are caught, so "GodPresent" objects pass through.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.name == "present")
		{
			other.gameObject.GetComponent<Present>().Caught();
		}
	}
}
