/*
 * Loads the scene named tempScene when startCharCon is called.
 */
using UnityEngine;

public class EnableCharCon : MonoBehaviour {
	
	
	
	public void startCharCon()
	{
		Application.LoadLevel("tempScene");
	}
}
