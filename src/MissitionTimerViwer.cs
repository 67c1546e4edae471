/*
 * Shows the mission timer as minutes:seconds plus a tenths digit, clamping negative time to zero.
 */
using UnityEngine;
using UnityEngine.UI;
public class MissitionTimerViwer : MonoBehaviour
{
    public Text miniTimeText;
    public Text text;
    void Update()
    {
        float time = MissitionsMaster.instance.timer;
        if (time < 0)
        {
            time = 0;
        }
        float min = Mathf.Floor(time / 60);
        float seconds = Mathf.Floor(time - min * 60);
        // For example, 125.37 seconds gives 02:05 and .3.
        float tenths = Mathf.Floor((time - seconds - min * 60) * 10);
        text.text = min.ToString("00") + ":" + seconds.ToString("00");
        miniTimeText.text = "." + tenths;
    }
}
