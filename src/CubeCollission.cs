/*
 * Adds points to Score.instance.score when Target1 to Target5 enter this object's trigger (1, 1,
 * 1, 2 and 5 points), and destroys the object 0.25 s after any collision with a Bullet-tagged
 * object, in every scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class CubeCollission : MonoBehaviour {

    public Text ShowScore;
    public int scoreCount;
	void Start ()
    {
	
        scoreCount = 0;
	}
	
	// Update is called once per frame
	void Update ()
    {

	}

    void OnTriggerEnter(Collider col)
    {
        scoreCount = 0;
        // Names outside Target1 to Target5 add nothing.
        if (col.gameObject.name == "Target1")
        {
          
            Score.instance.score += 1;
        }
        else if (col.gameObject.name == "Target2")
        {
           
            Score.instance.score += 1;
        }
        else if (col.gameObject.name == "Target3")
        {
           
            Score.instance.score += 1;
        }
        else if (col.gameObject.name == "Target4")
        {
           
            Score.instance.score +=2;
        }
        else if (col.gameObject.name == "Target5")
        {
           
            Score.instance.score += 5;
        }
    }
    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Bullet")
        {
            Destroy(gameObject, 0.25f);

        }
    }
    
}
