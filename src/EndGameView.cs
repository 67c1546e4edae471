using UnityEngine;

public class EndGameView : MonoBehaviour
{
    public static EndGameView instance;
    /// <summary>
    /// 0: mission done, 1: time out, 2: race over.
    /// </summary>
    public GameObject[] views;

    void Awake()
    {
        instance = this;
    }

    public void Show(int id)
    {
        views[id].SetActive(true);
    }
}
