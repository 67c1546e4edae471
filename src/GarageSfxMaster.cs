/*
 * Plays short interface sounds through this object's AudioSource, picked by index into clips. A
 * static instance gives other scripts access.
 */
using UnityEngine;

public class GarageSfxMaster : MonoBehaviour
{
    public static GarageSfxMaster instance;
    public const int ButtonClick = 0;
    public AudioClip[] clips;

    AudioSource audiosource;
    void Awake()
    {
        instance = this;
    }

    public void ShotSfx(int id) {
        audiosource.PlayOneShot(clips[id]);
    }
    void Start()
    {
        audiosource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
