using UnityEngine;

/// <summary>
/// Shows the score popups; popUps[i] is the popup ShowPopUp(i) brings up.
/// </summary>
public class popMANGER : MonoBehaviour {

    private static popMANGER instance;
    public GameObject[] popUps;

    public static popMANGER Instance
    {
        get { return instance; }
    }
    void Awake()
    {
        instance = this;
    }

    public void ShowPopUp(int index)
    {
        popUps[index].SetActive(true);
    }
}
