/*
 * Spawns falling presents at random points above the play area and runs a timed frenzy mode. Awake
 * replaces the default bounds with the positions of edge objects when they exist. SpawnPresent
 * reschedules itself every 0.4 to 1 s, or every 0.05 s during a frenzy.
 * SetCrazyPresentSpawningMode starts the 10-second CrazyMode coroutine, which swaps the camera
 * object and the music, and it also reschedules itself. SpawnGodPresent is called from outside to
 * add a single shield present.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PresentSpawner : MonoBehaviour
{
    /// <summary>
    /// Prefab template loaded in Start and cloned for every present, normal or god.
    /// </summary>
    private GameObject present;
    private GameObject aura;
    public AudioSource MainAudio;
    private AudioSource _myAudio;
    public GameObject CrazyCameraObject;
    /// <summary>
    /// True while the CrazyMode coroutine runs; it blocks a second frenzy and shortens the spawn
    /// interval.
    /// </summary>
    private bool _crazyMode = false;
    public GameObject CrazyModeText;

    /// <summary>
    /// Index 0 is the god present's sprite; normal presents draw from index 1 and up.
    /// </summary>
    public List<Sprite> PresentSprites;

    #region Constants
    public float MinX = -80f;
    public float MaxX = 80f;
    public float BottomY = -21;
    public float MinY = 58f;
    public float MaxY = 60f;
    public float MinGravity = .25f;
    public float MaxGravity = .5f;
    public float MinNextTime = .4f;
    public float MaxNextTime = 1f;
    #endregion


    public Sprite GetPresentSprite (int p) {
        return PresentSprites [p];
    }

    private void Awake () {
        _myAudio = GetComponent<AudioSource> ();
        // The camera object stays off until a frenzy starts.
        CrazyCameraObject.SetActive (false);

        var go = GameObject.Find ("leftEdge");
        if (go != null) {
            MinX = go.transform.position.x;
        }
        go = GameObject.Find ("rightEdge");
        if (go != null) {
            MaxX = go.transform.position.x;
        }

        go = GameObject.Find ("bottomEdge");
        if (go != null) {
            BottomY = go.transform.position.y;
        }

        go = GameObject.Find ("topEdge");
        if (go != null) {
            MinY = go.transform.position.y;
            // The spawn height band is the 10 units above topEdge.
            MaxY = MinY + 10f;
        }
    }

    void Start () {
        present = Resources.Load ("Prefab/Present_roman", typeof (GameObject)) as GameObject;
        Invoke ("SpawnPresent", 1);
        aura = Resources.Load ("Prefab/GodPresentAura", typeof (GameObject)) as GameObject;
        // Integer Random.Range excludes the max, so the first frenzy comes after 30 to 39 whole
        // seconds.
        var t = Random.Range (30, 40);
        Invoke ("SetCrazyPresentSpawningMode", t);
    }

    void Update () {
        // GetButtonDown is true only on the frame of the press, so both buttons must go down in
        // the same frame.
        if (Input.GetKeyDown (KeyCode.M) || (Input.GetButtonDown ("Y_1") && Input.GetButtonDown ("B_1"))) {
            if (!_crazyMode) {
                SetCrazyPresentSpawningMode ();
            }
        }
    }

    /// <summary>
    /// Every call schedules the next call 40 to 69 seconds later, in place of any still pending,
    /// even when a frenzy is already running and none is started.
    /// </summary>
    public void SetCrazyPresentSpawningMode () {
        var t = Random.Range (40, 70);
        CancelInvoke ("SetCrazyPresentSpawningMode");
        Invoke ("SetCrazyPresentSpawningMode", t);
        if (!_crazyMode) {
            StartCoroutine (CrazyMode ());
        }
    }

    IEnumerator CrazyMode () {
        GameObject g = (GameObject) Instantiate (CrazyModeText, transform.position, Quaternion.identity);
        g.GetComponent<AnnouncerText> ().StartText ("It's raining Christmas!", Color.green);
        _crazyMode = true;
        CrazyCameraObject.SetActive (true);
        MainAudio.Pause ();
        _myAudio.Play ();
        // The flag reset after the 10-second wait lets SpawnPresent return to normal intervals on
        // its next call.
        yield return new WaitForSeconds (10);
        _crazyMode = false;
        _myAudio.Stop ();
        MainAudio.Play ();
        CrazyCameraObject.SetActive (false);
    }

    public void SpawnGodPresent () {
        // Inset 10 units from each side edge; with the default -80 to 80 bounds, x falls between
        // -70 and 70.
        var x = Random.Range (MinX + 10, MaxX - 10);
        var y = Random.Range (MinY, MaxY);

        var objectCopy = Instantiate (present, new Vector3 (x, y), Quaternion.identity) as GameObject;
        objectCopy.name = "GodPresent";
        objectCopy.tag = "FallingPresent";

        var rigidBody2D = objectCopy.GetComponent<Rigidbody2D> ();
        rigidBody2D.mass = .5f;

        var pBeh = objectCopy.GetComponent<Present> ();
        pBeh.PresentSpawner = this;
        pBeh.SetPresentSprite (0);

        GameObject auraCopy = Instantiate (aura, objectCopy.transform.position, Quaternion.identity) as GameObject;
        auraCopy.transform.parent = objectCopy.transform;
    }

    void SpawnPresent () {
        var x = Random.Range (MinX, MaxX);
        var y = Random.Range (MinY, MaxY);
        var t = Random.Range (MinNextTime, MaxNextTime);

        var objectCopy = Instantiate (present, new Vector3 (x, y), Quaternion.identity) as GameObject;
        objectCopy.name = "present";
        objectCopy.tag = "FallingPresent";
        
        var rigidBody2D = objectCopy.GetComponent<Rigidbody2D> ();
        rigidBody2D.gravityScale = MinGravity;
        rigidBody2D.mass = .5f;

        var pBeh = objectCopy.GetComponent<Present> ();
        pBeh.PresentSpawner = this;
        // Integer range with an exclusive max: with 4 sprites, p is 1, 2 or 3 and never the god
        // sprite at 0.
        int p = Random.Range (1, PresentSprites.Count);
        pBeh.SetPresentSprite (p);

        if (_crazyMode) {
            // Frenzy rate is about 20 presents per second.
            Invoke ("SpawnPresent", 0.05f);
        } else {
            Invoke ("SpawnPresent", t);
        }
    }
}
