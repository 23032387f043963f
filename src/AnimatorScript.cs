using UnityEngine;

/// <summary>
/// Drives the archer's "ArcherState": 0 aims (MainMenu), 1 is idle, 2 runs. While animate is true
/// Movement stands still; run and idle play only while deathBool is true.
/// </summary>
public class AnimatorScript : MonoBehaviour {

    public static AnimatorScript instance;
    public bool animate = false;
    public bool deathBool = true;
    private Animator anim;

    void Awake()
    {
        instance = this;
        anim = GetComponent<Animator>();
    }

    public void ArcherIdleState()
    {
        anim.SetInteger("ArcherState", 1);
    }

    public void ArcherRunState()
    {
        anim.SetInteger("ArcherState", 2);
    }
}
