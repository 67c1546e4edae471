using UnityEngine;
using UnityEngine.UI;

public class MusicIconPlayOrStopController : MonoBehaviour
{
    public GameObject play, stop;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Polled every frame, so the icons follow any change in playback state.
        if (MusicPlayer.instance.isPlaying)
        {
            play.SetActive(false);
            stop.SetActive(true);
        }
        else
        {
            play.SetActive(true);
            stop.SetActive(false);
        }
    }
}
