using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The Loader scene's script: opens the scene stored under "Scene", or the Menu.
/// </summary>
public class Loader : MonoBehaviour
{
    void Start()
    {
        SceneManager.LoadScene(PlayerPrefs.GetString("Scene", "Menu"));
    }
}
