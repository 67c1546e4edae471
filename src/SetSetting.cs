/*
 * On Start, applies saved settings: the quality level from "Grapic" (low 0, normal 2, high 5,
 * default normal), the "Volume" parameters of the sfx and music mixers (default 0.5), and camera
 * shake on the RCC camera when one is assigned. An unknown "Grapic" value leaves the quality level
 * unchanged.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SetSetting : MonoBehaviour {

    public AudioMixer sfx;
    public AudioMixer music;
    public RCC_Camera camera; 
	void Start () {
        init();
	}

    private void init()
    {
        switch (PlayerPrefs.GetInt("Grapic", SettingDialog.Graphic_norm))
        {
            case SettingDialog.Graphic_low:
                QualitySettings.SetQualityLevel(0);
                break;
            case SettingDialog.Graphic_norm:
                QualitySettings.SetQualityLevel(2);
                break;
            case SettingDialog.Graphic_high:
                QualitySettings.SetQualityLevel(5);
                break;

        }
        // Stored values go straight into the mixer parameters with no conversion.
        sfx.SetFloat("Volume", PlayerPrefs.GetFloat("SFXVolume", 0.5f));
        music.SetFloat("Volume", PlayerPrefs.GetFloat("musicVolume", 0.5f));
        // Shake defaults to on: on sets maxShakeAmount to 0.01, and off sets it to 0.
        if(camera!=null)
        if(PlayerPrefs.GetInt("cameraShake", 1)==1)
        {
                camera.maxShakeAmount =0.01f;
            }
        else
            camera.maxShakeAmount=0;
    }

}
