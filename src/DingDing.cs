/*
 * Plays whatever clip its own AudioSource holds when Ding runs.
 */
using UnityEngine;

public class DingDing : MonoBehaviour
{
    public void Ding()
    {
        GetComponent<AudioSource>().Play();
    }
}
