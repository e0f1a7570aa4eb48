/*
 * Shows a team-coloured shield that fades out over 10 seconds and destroys fired presents that
 * touch it while active. Activate turns on the sprite and collider and restarts a repeating tick
 * every 0.25 s, cancelling any tick already running so they never stack. Each tick blends the
 * colour toward transparent and counts down, and turns both off when the count reaches zero.
 */
using UnityEngine;

public class GodModeShield : MonoBehaviour {
    private float timeOut;
    private float defaultTimeout = 10f;
    private SpriteRenderer sr;
    private CircleCollider2D cc2d;
    private Color transparentColor;

    public Color TeamColor;

    void Awake()
    {
        sr = GetComponent<SpriteRenderer>();
        cc2d = GetComponent<CircleCollider2D>();
    }

    // Use this for initialization
    void Start () {
        transparentColor = Color.white;
        transparentColor.a = 0f;
        
        timeOut = defaultTimeout;    
    }

    public void Activate()
    {
        sr.color = TeamColor;
        timeOut = defaultTimeout;
        sr.enabled = true;
        cc2d.enabled = true;

        CancelInvoke("ReduceShield");
        InvokeRepeating("ReduceShield", .5f, .25f);
    }

    public void ReduceShield()
    {
        // The fade is computed before the countdown: at timeOut 10 the blend factor is 0, at 5 it
        // is 0.5, and on the last tick it is 0.975.
        sr.color = Color.Lerp(TeamColor, transparentColor, 1 - timeOut / defaultTimeout);

        timeOut -= 0.25f;

        if(timeOut <= 0)
        {
            CancelInvoke("ReduceShield");
            Deactivate();
        }
    }

    private void Deactivate()
    {
        sr.enabled = false;
        cc2d.enabled = false;
        sr.color = Color.white;
    }

    void OnTriggerEnter2D(Collider2D coll) {
        if(coll.gameObject.tag == "FiredPresent")
        {
            Destroy(coll.gameObject);
        }
	}
}
