using UnityEngine;

/// <summary>
/// Lives left in the level. LevelManager seeds it, each shot uses one.
/// </summary>
public class liveDecre : MonoBehaviour {

    public static int LiveScore;
}
