using UnityEngine;
using UnityEngine.UI;

public class MusicNameTextController : MonoBehaviour
{
   
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Needs a clip assigned to the source.
        GetComponent<Text>().text = MusicPlayer.instance.source.clip.name;
    }
}
