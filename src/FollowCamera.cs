using UnityEngine;

public class FollowCamera: MonoBehaviour {

	public GameObject target = null;
	private Vector3 positionOffset = Vector3.zero;
	public bool move=false;


	// Use this for initialization
	void Start () {
		if (target != null)
			positionOffset = transform.position - target.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if (target != null) 
		{ 
			transform.LookAt( target.transform );
			if(move)
			{
				// Orbits 15° per second about world Z, keeping the offset from the target that the
				// camera had at the start, turned by the orbit.
				transform.RotateAround(target.transform.position,Vector3.forward,Time.deltaTime*15);
				positionOffset = Quaternion.AngleAxis(Time.deltaTime*15, Vector3.forward) * positionOffset;
				transform.position = target.transform.position + positionOffset;
			}
		}
	}
}
