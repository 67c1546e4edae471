/*
 * Tints this image with normal while SFX is on and with highlight while muted, reading the SFX
 * preference each frame.
 */
using UnityEngine;
using UnityEngine.UI;
public class SFXViewer : MonoBehaviour
{
    public Color32 normal, highlight;
    void Update()
    {
        bool isSFX = PlayerPrefs.GetInt("SFX", 1) == 1;
        if (isSFX)
        {
            GetComponent<Image>().color = normal;
        }
        else
        {
            GetComponent<Image>().color = highlight;
        }
    }
}
