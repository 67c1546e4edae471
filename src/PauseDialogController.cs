/*
 * Controls the pause dialog. GameState shows and hides it through the static instance, its buttons
 * pass music commands to MusicPlayer, and it mutes or restores the SFX mixer.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
public class PauseDialogController : MonoBehaviour
{
    public static PauseDialogController instance;
    public GameObject content;
    public GameObject nos;
    public AudioMixer sfx;
   // Start is called before the first frame update
   void Start()
    {
        Init();
        MakeSingleTon();
    }
    void Init()
    {
        content.SetActive(false);
        GetComponent<CanvasGroup>().alpha = 0;
    }
    void MakeSingleTon()
    {
        instance = this;
    }


    // Update is called once per frame
    void Update()
    {
        // The NOS refill option is visible only while NOS differs from its maximum.
        nos.SetActive(GameState.instanse.nos != GameState.instanse.maxNos);
    }
    public void SetView(bool state)
    {
        GetComponent<Animator>().SetBool("view", state);
        content.SetActive(state);
    }
    public void PlayOrStopMusic()
    {
        MusicPlayer.instance.PlayOrStop();
    }
    

    public void SeekMusic(int id)
    {
        MusicPlayer.instance.Seek(id);
    }
    public void SetSfx()
    {
        // SFX defaults to 1 (on). Turning it off sets the mixer Volume to -80 dB; turning it on
        // restores the saved SFXVolume, or 0 if none was stored.
        bool isSFX = PlayerPrefs.GetInt("SFX", 1) == 1;
        float sfxv = PlayerPrefs.GetFloat(SettingDialog.SFXVolume);
        if (isSFX)
        {
            PlayerPrefs.SetInt("SFX", 0);
            sfx.SetFloat("Volume", -80);
        }
        else
        {
            PlayerPrefs.SetInt("SFX", 1);
            sfx.SetFloat("Volume", sfxv);
        }
    }
}
