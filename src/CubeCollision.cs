/*
 * Scores trigger hits by the name of the object entered, adding to the shared
 * Score.instance.score, and can remove this object when a bullet strikes it. Start decides from
 * the current scene's name whether bullets destroy it, and OnCollisionEnter reads that choice on
 * every physical collision. Target hits also move the local count. Balloon hits change only the
 * shared score, and Balloon4 also raises pop-up 4.
 */
using UnityEngine;
using UnityEngine.UI;
public class CubeCollision : MonoBehaviour
{

    public Text ShowScore;
    public int scoreCount;
    public GameObject scorepanel;
    /// <summary>
    /// Stays at its default 0 unless Start matches the scene name; only the value 1 lets a bullet
    /// destroy this object.
    /// </summary>
    int destroyOnBullet;
    public int count;

    void Start()
    {

        scoreCount = 0;


        // Compares the loaded scene's name against a fixed list; in any scene not named here,
        // bullets leave this object intact.
        if (Application.loadedLevelName == "Level1" || Application.loadedLevelName == "Level4" || Application.loadedLevelName == "Level5" || Application.loadedLevelName == "Level6" || Application.loadedLevelName == "Level8" || Application.loadedLevelName == "Level20" || Application.loadedLevelName == "Level9" || Application.loadedLevelName == "Level17" || Application.loadedLevelName == "Level10" || Application.loadedLevelName == "Level11" || Application.loadedLevelName == "Level2"||Application.loadedLevelName=="Level13" || Application.loadedLevelName == "Level14" || Application.loadedLevelName == "Level15")

        {
            destroyOnBullet = 1;
        }

    }

    void OnTriggerEnter(Collider col)
    {
		Debug.Log (col.gameObject.name);

        scoreCount = 0;
        if (col.gameObject.name == "Target1")
        {
            count++;
            Score.instance.score += 1;
            Debug.Log("show 10 pointer");
        }
        else if (col.gameObject.name == "Target2")
        {
            count++;
            Score.instance.score += 1;
            Debug.Log("show 9 pointer");
        }
        else if (col.gameObject.name == "Target3")
        {
            count++;
            Score.instance.score += 1;
            Debug.Log("show 8 pointer");
        }
        else if (col.gameObject.name == "Target4")
        {
            count += 2;
            Score.instance.score += 2;
            Debug.Log("show 7 pointer");
        }
        else if (col.gameObject.name == "Target5")
        {
            count += 5;
            Score.instance.score += 5;
            Debug.Log("show 5 pointer");
        }
        // Starts a separate chain, so the name is tested against the balloon names even after a
        // target matched; as the names differ, at most one branch of the two chains adds score.
        if (col.gameObject.name == "Balloon1")
        {
            Score.instance.score += 10;
            Debug.Log("show 10 pointer");
        }
        else if (col.gameObject.name == "Balloon2")
        {
            Score.instance.score += 9;
            Debug.Log("show 9 pointer");
        }
        else if (col.gameObject.name == "Balloon3")
        {
            Score.instance.score += 8;
            Debug.Log("show 8 pointer");
        }
        else if (col.gameObject.name == "Balloon4")
        {
            Score.instance.score += 7;
            Debug.Log("show 7 pointer");
            popMANGER.Instance.ShowPopUp(4);
        }
        else if (col.gameObject.name == "Balloon5")
        {
            Score.instance.score += 5;
            Debug.Log("show 5 pointer");
        }
        // Runs after every trigger, matched or not: a Target1 hit nets count 0, Target4 +1,
        // Target5 +4, and a balloon or unknown name -1.
        count--;
    }

    void OnCollisionEnter(Collision col)
    {
        if (destroyOnBullet == 1)
        {
            if (col.gameObject.tag == "Bullet")
            {
                Destroy(gameObject, 0.25f);
            }
        }
    }
}
