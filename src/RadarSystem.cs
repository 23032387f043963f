using UnityEngine;

/// <summary>
/// The level's radar. LevelManager enables it while the game panel shows.
/// </summary>
public class RadarSystem : MonoBehaviour {

    private static RadarSystem instance;

    public static RadarSystem Instance
    {
        get { return instance; }
    }
    void Awake()
    {
        instance = this;
    }
}
