using UnityEngine;

public class SledgeTrail : MonoBehaviour {
	private SantaMovement sm;
	private TrailRenderer tr;



	void Awake()
	{
		sm = GetComponentInParent<SantaMovement>();
		tr = GetComponent<TrailRenderer>();
	}

	// Use this for initialization
	void Start () {
		tr.sortingLayerName = "Santa";
		tr.sortingOrder = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// boostEnabled is true while speed is capped, so the trail is wide normally and thinner
		// during a boost.
		if(sm.boostEnabled)
		{
			tr.startWidth = 0.4f;
			tr.endWidth = 0.2f;
		}
		else
		{
			tr.startWidth = 0.2f;
			tr.endWidth = 0.1f;
		}
	}
}
