using UnityEngine;

/// <summary>
/// The player's shot: a ray along the object's forward. Each shot uses a life; an enemy hit is a
/// kill, with blood and the hit sound where it was struck.
/// </summary>
public class Raycasting : MonoBehaviour {

    private static Raycasting instance;

    public static Raycasting Instance
    {
        get { return instance; }
    }
    void Awake()
    {
        instance = this;
    }

    public void Shoot()
    {
        liveDecre.LiveScore--;
        RaycastHit hit;
        if (Physics.Raycast(transform.position, transform.forward, out hit) && hit.collider.gameObject.name == "enemy(Clone)")
        {
            LevelManager.Instance.killed++;
            Instantiate(LevelManager.Instance.blood1, hit.point, Quaternion.identity);
            Instantiate(LevelManager.Instance.hitSound, hit.point, Quaternion.identity);
            Destroy(hit.collider.gameObject);
        }
        LevelManager.Instance.CheckLevelComplete_GameOver();
    }
}
