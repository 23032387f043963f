using UnityEngine;

/// <summary>
/// The level's points, shared through instance by the scripts that award them.
/// </summary>
public class Score : MonoBehaviour {

    public static Score instance;
    public int score;

    void Awake()
    {
        instance = this;
    }
}
