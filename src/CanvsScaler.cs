using UnityEngine;

public class CanvsScaler : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Reference layout is 1280x800. At 1920x1080 the scale is (1.5, 1.35), so aspect changes
        // stretch the canvas.
        transform.localScale = new Vector3(Screen.width / 1280f, Screen.height / 800f, 1);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
