/*
 * Each physics step, keeps this object at House's position plus Offset and copies House's local
 * rotation.
 */
using UnityEngine;

public class FollowHouse : MonoBehaviour {

    public Transform House;
    public Vector3 Offset = new Vector3(1f, 1f, 1f);

    private Transform _transform;

    // Use this for initialization
    void Start () {
        _transform = transform;
    }
	
    void FixedUpdate()
    {
        _transform.position = House.position + Offset;
        // These are local angles, so the two rotations match only relative to each object's own
        // parent.
        _transform.localEulerAngles = House.localEulerAngles;
    }
}
