/*
 * Announces and spawns shield presents on a timer: the first after 20 to 30 seconds, then every 10
 * to 20 seconds. Each time it shows announcer text, asks the spawner for a god present and plays
 * its own audio.
 */
using UnityEngine;

public class GodMode : MonoBehaviour
{
    private PresentSpawner ps;

    private AudioSource _audioSoure;


    void Awake()
    {
        // Requires a scene object named exactly PresentSpawner.
        ps = GameObject.Find("PresentSpawner").GetComponent<PresentSpawner>();
        _audioSoure = GetComponent<AudioSource>();
    }

    // Use this for initialization
    void Start()
    {
        var t = Random.Range(20f, 30f);
        Invoke("God", t);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void God()
    {
        // Announcer
        GameObject g = Instantiate(Resources.Load("Prefab/GodModeText")) as GameObject;
        g.transform.parent = gameObject.transform;
        AnnouncerText aText = g.GetComponent<AnnouncerText>();
        aText.StartText("Super Shield Present!", new Color(230f / 255, 38f / 255, 134f / 255));

        ps.SpawnGodPresent();

        _audioSoure.Play();

        var t = Random.Range(10f, 20f);
        Invoke("God", t);
    }
}
