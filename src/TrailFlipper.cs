/*
 * Keeps a trail anchor behind the sprite: each frame its local x is mirrored so that it sits at
 * negative x when facing right and at positive x when facing left.
 */
using UnityEngine;

public class TrailFlipper : MonoBehaviour {
    private SantaMovement _sm;


	void Awake()
	{
        _sm = GetComponentInParent<SantaMovement>();
	}


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if(_sm.FacingRight)
        {
            if(transform.localPosition.x > 0)
            {
                // The position flips only when it is on the wrong side, so x changes sign once per
                // turn.
                transform.localPosition = new Vector3(-transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
            }
        }
        else
        {
            if(transform.localPosition.x < 0)
            {
                transform.localPosition = new Vector3(-transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
            }
        }
	}
}
