using UnityEngine;

public class DestroyTarget : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// Uses the trigger rather than a collision. Any Bullet-tagged collider removes this object
    /// 0.25 s later.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Bullet")
        {
            Destroy(gameObject, 0.25f);

        }
    }

	// Update is called once per frame
	void Update () {
	
	}
}
