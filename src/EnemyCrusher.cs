/*
 * Destroys any object named enemy(Clone), the name Unity gives an instance of a prefab named
 * enemy, that enters this trigger, and subtracts 2 from the scoreCount stored in PlayerPrefs;
 * other objects are only logged.
 */
using UnityEngine;

public class EnemyCrusher : MonoBehaviour
{
    int scoreCount;
	// Use this for initialization
	void Start () {
	
	}
	
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.name == "enemy(Clone)")
        {
            print("collision detect");
            Destroy(col.gameObject);
            scoreCount = PlayerPrefs.GetInt("scoreCount");
            scoreCount-=2;
            PlayerPrefs.SetInt("scoreCount", scoreCount);
            
            Debug.Log("Game Over");

        }
        else
        {
            Debug.Log("Wrong Hit");
        }
    }
}
