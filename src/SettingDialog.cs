/*
 * Settings panel that stores graphics, volume, camera-shake and steering choices in PlayerPrefs.
 * It applies the first three right away, to QualitySettings, the two audio mixers and the live RCC
 * camera.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class SettingDialog : MonoBehaviour
{
    public const int Graphic_low = 0;
    public const int Graphic_norm = 1;
    public const int Graphic_high = 2;

    public const string Graphic = "Grapic";

    public Slider music;
    public Slider sfx;

    public const string MusicVolume = "musicVolume";
    public const string SFXVolume = "SFXVolume";

    public AudioMixer sfxM;
    public AudioMixer musicM;

    public const string CameraShake = "cameraShake";

    public const string SteerType = "steerType";

    /// <summary>
    /// Fills the sliders from the saved volumes, 0.5 when unset, each time the panel is enabled.
    /// </summary>
    private void OnEnable()
    {
        sfx.value = PlayerPrefs.GetFloat(SFXVolume,0.5f);
        music.value = PlayerPrefs.GetFloat(MusicVolume,0.5f);
    }

    /// <summary>
    /// Maps the three presets to quality levels 0, 2 and 5. Any other id is saved but changes no
    /// level.
    /// </summary>
    public void SetGraphicSetting(int id)
    {
        PlayerPrefs.SetInt(Graphic, id);
        switch (id)
        {
            case Graphic_low:
                QualitySettings.SetQualityLevel(0);
                break;
            case Graphic_norm:
                QualitySettings.SetQualityLevel(2);
                break;
            case Graphic_high:
                QualitySettings.SetQualityLevel(5);
                break;
        }
    }
    /// <summary>
    /// The slider value is written both to prefs and unchanged to the mixer's "Volume" parameter;
    /// SetSFXVolume does the same.
    /// </summary>
    public void SetMusicVolume()
    {
        float val = music.value;
        PlayerPrefs.SetFloat(MusicVolume, val);
        musicM.SetFloat("Volume", val);
    }

    public void SetSFXVolume()
    {
        float val = sfx.value;
        PlayerPrefs.SetFloat(SFXVolume, val);
        sfxM.SetFloat("Volume", val);
    }

    /// <summary>
    /// Toggles the saved flag, where a missing key counts as on, as SetSetting reads it. The live
    /// camera is only changed if it exists.
    /// </summary>
    public void SetCameraShake()
    {
        bool shakeOn = PlayerPrefs.GetInt(CameraShake, 1) == 1;
        if (shakeOn)
        {
            PlayerPrefs.SetInt(CameraShake, 0);
            if (RCC_Camera.instance != null)
            {
                RCC_Camera.instance.maxShakeAmount = 0;
            }
        }
        else
        {
            PlayerPrefs.SetInt(CameraShake, 1);
            if (RCC_Camera.instance != null)
            {
                RCC_Camera.instance.maxShakeAmount = 0.01f;
            }
        }
    }

    /// <summary>
    /// Only stores the choice; nothing here applies it.
    /// </summary>
    public void SetSteerType(int type)
    {
        PlayerPrefs.SetInt(SteerType, type);
    }
}
