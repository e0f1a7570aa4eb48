using UnityEngine;

public class PresentDropper : MonoBehaviour
{
    private GameObject present;

    void Awake()
    {
        present = Resources.Load("Prefab/Present_roman", typeof(GameObject)) as GameObject;
    }

    /// <summary>
    /// Drops a present from the dropper's position, tagged "FiredPresent" so that shields stop it.
    /// </summary>
    public void DropPresents()
    {
        var objectCopy = Instantiate(present, transform.position, Quaternion.identity) as GameObject;
        objectCopy.tag = "FiredPresent";
    }
}
