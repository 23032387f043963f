using UnityEngine;

public class FollowCamera: MonoBehaviour {

	public GameObject target = null;
	private Vector3 positionOffset = Vector3.zero;
	public bool move=false;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (target != null) 
		{ 
			transform.LookAt( target.transform );
			if(move)
			{
				// Orbits 15° per second about world Z. The next line then sets the position to
				// target plus positionOffset, which is zero here.
				transform.RotateAround(target.transform.position,Vector3.forward,Time.deltaTime*15);
				transform.position = target.transform.position + positionOffset;
			}
		}
	}
}
