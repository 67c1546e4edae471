/*
 * Tests for the main menu, run against the live game. They check the timed menu and camera
 * switching, race buttons that store the chosen game before loading it, social links and the vote
 * prompt, the rewarded ad for cash, settings carried into a race, and MergeLables' watermark
 * blend. Menu helpers act through MenuController.instance, and waits use Run with times in
 * seconds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Game
{
    static MenuController Menu { get { return MenuController.instance; } }

    static float Volume(UnityEngine.Audio.AudioMixer mixer)
    {
        float v;
        // Reads the exposed "Volume" parameter. The settings write the slider value straight into
        // it, so 0.2 reads back as 0.2.
        mixer.GetFloat("Volume", out v);
        return v;
    }

    [Fact]
    public void MenusSwitchAfterTheHideAnimationAndTheCameraVisitsAPart()
    {
        Menu.OpenMenu(MenuController.Upgrade_Menu);
        // Opening a menu first starts the current menu's hide animation. The old menu stays active
        // until roughly 1 s has passed.
        Assert.False(Find<Animator>("Main Menu").GetBool("show"));
        Assert.True(Active("Main Menu"));
        Run(1.1f);
        Assert.True(Active("Upgrade Menu") && !Active("Main Menu"));
        Assert.True(Find<Animator>("Upgrade Menu").GetBool("show"));
        Menu.OpenSportingMenu();
        Run(1.1f);
        Assert.True(Active("Sporting View") && Active("Sporting Menu"));
        Transform[] positions = Find<CarViewController>("Car0").sportingPoints.positions;
        // The sporting view takes its points from the shown car's sportingPoints.
        Assert.Equal(positions.Select(p => p.position), Find<WorldSportingController>("Sporting View").points.Select(p => p.position));
        Vector3 home = Camera.main.transform.position;
        // The camera moves to the car's RIMS position within 5 s. Reopening the sporting menu
        // brings it back to where it started.
        Menu.CloseSportingAndSetCamera(MenuController.Sporting_Rims);
        Run(5);
        Assert.True(Active("Rims Menu") && !Active("Sporting View"));
        Vector3 rims = Find<CarViewController>("Car0").cameraPositions.positions[CameraPositions.RIMS].position;
        Assert.True((Camera.main.transform.position - rims).magnitude < 0.01f);
        Menu.OpenSportingMenu();
        Run(5);
        Assert.True((Camera.main.transform.position - home).magnitude < 0.01f);
        NoErrors();
    }

    [Fact]
    public void RaceButtonsStoreTheGameAndTheLoaderOpensItThenTheGarage()
    {
        // Level 1 is the menu scene and level 2 is the race scene.
        Assert.Equal(1, Application.loadedLevel);
        Menu.RacingBtn(4);
        Menu.RacingBtn(0);
        Run(1.5f);
        Assert.Equal(1, Application.loadedLevel);
        // This button opens the difficulty dialog instead of loading the race.
        Assert.True(Active("Difficulty Dialog"));
        Menu.SetDifficulty(2);
        Run(0.1f);
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(2, PlayerPrefs.GetInt("diff"));
        // The loader is told which scene to return to, and the chosen difficulty is kept in
        // "diff".
        Assert.Equal("Menu", PlayerPrefs.GetString("Scene"));
        Assert.True(RacingMaster.instance.gameObject.activeInHierarchy);
        GameState.instanse.GarageBtn();
        Run(0.1f);
        Assert.Equal(1, Application.loadedLevel);
        // Button 2 goes straight to the race as a destination game, without the dialog.
        Menu.RacingBtn(2);
        Run(0.1f);
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(GameState.GAME_DESTINATION, GameState.instanse.gameType);
        NoErrors();
    }

    [Fact]
    public void TelegramRewardsOnceInstagramOpensTheStoreAndTheRaceDialogMayAskForAVote()
    {
        Menu.OpenTelegram();
        Menu.OpenTelegram();
        // Two taps open the link twice, but the gem reward (10 to 35) is paid once.
        Assert.Equal(35, PlayerAssets.GetValue(PlayerAssets.GEM));
        Assert.Equal(2, Application.openedURLs.Count);
        Assert.False(Active("Telegram View"));
        AndroidJavaObject.calls.Clear();
        Menu.OpenInstagram();
        // Instagram opens through an Android intent aimed at a store package, started from the
        // current Unity activity.
        Assert.Contains("android.content.Intent.setPackage(com.farsitel.bazaar)", AndroidJavaObject.calls);
        Assert.StartsWith("com.unity3d.player.UnityPlayer.currentActivity.startActivity", AndroidJavaObject.calls.Last());
        PlayerPrefs.SetInt("voted", 1);
        // Once "voted" is set, 100 opens never bring up the vote dialog.
        for (int i = 0; i < 100; i++)
            Menu.OpenMenu(MenuController.Race_Dialog);
        Assert.False(Active("Vote Dialog"));
        PlayerPrefs.SetInt("voted", 0);
        // Without a vote the dialog shows only some of the time, so the loop retries up to 200
        // opens.
        for (int i = 0; i < 200 && !Active("Vote Dialog"); i++)
            Menu.OpenMenu(MenuController.Race_Dialog);
        Assert.True(Active("Vote Dialog"));
    }

    [Fact]
    public void AnAdForMondayPaysOnlyWhenWatchedAndHidesItsButtonFor30s()
    {
        Menu.ShowAdsForMonday();
        // An ad that is not watched pays nothing, but the button still hides. It stays hidden at
        // 29 s and returns by 30.5 s.
        Assert.Equal(32000, PlayerAssets.GetValue(PlayerAssets.Monday));
        Assert.False(Active("Rewarded Ad View"));
        Run(29);
        Assert.False(Active("Rewarded Ad View"));
        Run(1.5f);
        Assert.True(Active("Rewarded Ad View"));
        TapsellManager.instance.nextAdWatched = true;
        Menu.ShowAdsForMonday();
        Assert.Equal(32000 + AdsManager.MONDAY_REWARD, PlayerAssets.GetValue(PlayerAssets.Monday));
        // Both requests, watched or not, go to the Monday zone.
        Assert.Equal(new[] { AdsManager.MONDAY_ZONE, AdsManager.MONDAY_ZONE }, TapsellManager.instance.requests);
    }

    [Fact]
    public void SettingsAreStoredSentToTheMixersAndAppliedWhenAGameStarts()
    {
        Menu.OpenMenu(MenuController.Setting);
        Run(1.5f);
        // Music volume starts at 0.5.
        Assert.Equal(0.5f, Find<Slider>("Music Volume").value);
        SettingDialog settings = Find<SettingDialog>("Settings");
        settings.SetGraphicSetting(SettingDialog.Graphic_high);
        Find<Slider>("Music Volume").value = 0.2f;
        Find<Slider>("Sfx Volume").value = 0.7f;
        settings.SetCameraShake();
        Assert.Equal(0, PlayerPrefs.GetInt(SettingDialog.CameraShake));
        settings.SetCameraShake();
        Assert.Equal(1, PlayerPrefs.GetInt(SettingDialog.CameraShake));
        // Camera shake toggles on each call: 0, then 1, then 0 again. That is why the race later
        // has a maxShakeAmount of 0.
        settings.SetCameraShake();
        settings.SetSteerType(SteerTypeSelector.Steer_wheel);
        // The high graphics setting is quality level 5.
        Assert.Equal(5, QualitySettings.GetQualityLevel());
        Assert.Equal(0.2f, Volume(Scenes.musicMixer));
        Assert.Equal(0.7f, Volume(Scenes.sfxMixer));
        Scenes.musicMixer.SetFloat("Volume", 0);
        Scenes.sfxMixer.SetFloat("Volume", 0);
        QualitySettings.SetQualityLevel(0);
        // The mixers and quality are reset by hand, so the race start must apply the stored
        // settings again.
        StartGame(3);
        Assert.Equal(5, QualitySettings.GetQualityLevel());
        Assert.Equal(0.2f, Volume(Scenes.musicMixer));
        Assert.Equal(0.7f, Volume(Scenes.sfxMixer));
        Assert.Equal(0, RCC_Camera.instance.maxShakeAmount);
        Assert.True(Active("Steering Wheel") && !Active("Arrows"));
        Assert.True(RCC_Settings.Instance.useSteeringWheelForSteering);
        PauseDialogController.instance.SetSfx();
        Run(0.1f);
        // Muting sets the sfx mixer to -80 and greys the button. A second tap restores the stored
        // 0.7 and white.
        Assert.Equal(-80, Volume(Scenes.sfxMixer));
        Assert.Equal("#808080FF", Hex(Find<Image>("SFX Button").color));
        PauseDialogController.instance.SetSfx();
        Run(0.1f);
        Assert.Equal(0.7f, Volume(Scenes.sfxMixer));
        Assert.Equal("#FFFFFFFF", Hex(Find<Image>("SFX Button").color));
        NoErrors();
    }

    [Fact]
    public void MergeLablesLaysTheWatermarkOverTheTopRows()
    {
        MergeLables merge = Find<MergeLables>("MergeLables");
        Assert.Same(merge.tex1, merge.test.material.mainTexture);
        var background = new Texture2D(3, 3);
        background.SetPixels(Enumerable.Repeat(new Color(1, 1, 1), 9).ToArray());
        var watermark = new Texture2D(2, 1);
        // The first watermark pixel is fully transparent and the second is opaque red.
        watermark.SetPixel(0, 0, new Color(0, 0, 1, 0));
        watermark.SetPixel(1, 0, new Color(1, 0, 0, 1));
        merge.AddWatermark(background, watermark);
        // The 2 × 1 watermark sits on the top row (y = 2 of 0 to 2), starting at x = 0. The
        // transparent pixel leaves white, the red one replaces it, and column 2 and lower rows
        // stay untouched.
        Assert.Equal("#FFFFFFFF", Hex(background.GetPixel(0, 2)));
        Assert.Equal("#FF0000FF", Hex(background.GetPixel(1, 2)));
        Assert.Equal("#FFFFFFFF", Hex(background.GetPixel(2, 2)));
        Assert.Equal("#FFFFFFFF", Hex(background.GetPixel(1, 1)));
    }
}
