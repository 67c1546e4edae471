using UnityEngine;

public class MiniDialogsController : MonoBehaviour
{
    public static MiniDialogsController instance;
    /// <summary>
    /// 0: not enough money, 1: the vote dialog.
    /// </summary>
    public GameObject[] dialogs;

    void Awake()
    {
        instance = this;
    }

    public void Open(int id)
    {
        dialogs[id].SetActive(true);
    }
}
