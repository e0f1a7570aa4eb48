using UnityEngine;

public class SpriteFlipper : MonoBehaviour {
	private SpriteRenderer _sr;
    private SantaMovement _sm;


	void Awake()
	{
        _sr = GetComponent<SpriteRenderer>();
        _sm = GetComponentInParent<SantaMovement>();
	}


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Mirrors the sprite each frame to match the last horizontal input.
		_sr.flipX = !_sm.FacingRight;
	}
}
