/*
 * Every 3 seconds of scaled time, spawns thePrefab at a randomly picked pos object's position and
 * rotation; the timer stalls while Time.timeScale is 0.
 */
using UnityEngine;
public class EnemyGenerator : MonoBehaviour {

    public GameObject[] pos;
    public GameObject thePrefab;
    private float timer;
	

    void Update()
    {
       
        timer += Time.deltaTime;
        if (timer >= 3)
        {

            int i = Random.Range(0, pos.Length);

            Instantiate(thePrefab, pos[i].transform.position, pos[i].transform.rotation);
            timer = 0;
        }
    }

    
}
