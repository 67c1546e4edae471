/*
 * Tests for the post-race reward box and for the music player. Reward tests open a box after
 * StartGame, fix a card's gift with Init and check chances and PlayerAssets. Music tests launch
 * the game in editor mode, either with no track folder or over a temporary folder of generated WAV
 * files, and follow which clip MusicPlayer loads, skips and seeks to.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RewardTests : Game
{
    static RewardController Box { get { return RewardController.instance; } }

    static RewardItem Card(int i) { return Find("Cards").transform.GetChild(i).GetComponent<RewardItem>(); }

    static float Winnings()
    {
        // Everything a card could pay out, plus the chances left, summed so that any gift shows as
        // a rise.
        return Box.chances + PlayerAssets.GetValue(PlayerAssets.GEM) + PlayerAssets.GetValue(PlayerAssets.Monday) + PlayerAssets.GetValue(PlayerAssets.KEY);
    }

    [Fact]
    public void CardsOpenWhileChancesLastAndTheirPartsPayAnUpgrade()
    {
        Buy();
        StartGame(3);
        // The second argument gives one chance. The small box then lays out 4 cards.
        Box.CreateBox(RewardController.SMALL_BOX_3, 1);
        Run(0.1f);
        Assert.True(Active("Reward Box View"));
        Assert.Equal(4, Find("Cards").transform.childCount);
        Card(0).Init(RewardItem.ENGINE, 7);
        Card(0).pay();
        // Paying an opened card again gives nothing more, so the engine parts stay at 7.
        Card(0).pay();
        // With the single chance used, card 1 does not open.
        Card(1).pay();
        Run(1);
        Assert.Equal(0, Box.chances);
        Assert.Equal(7, PlayerAssets.GetValue(PlayerAssets.Engine));
        Assert.False(Card(0).card.activeSelf);
        Assert.True(Card(1).card.activeSelf);
        // A normal box with 2 chances lays out 8 cards.
        Box.CreateBox(RewardController.NORM_BOX_9, 2);
        Run(0.1f);
        Assert.Equal(8, Find("Cards").transform.childCount);
        float keys = PlayerAssets.GetValue(PlayerAssets.KEY);
        Card(0).Init(RewardItem.TIRE, 3);
        Card(0).pay();
        Assert.Equal(3, PlayerAssets.GetValue(PlayerAssets.Tire));
        // A parts card adds its parts and leaves keys alone.
        Assert.Equal(keys, PlayerAssets.GetValue(PlayerAssets.KEY));
        GameState.instanse.GarageBtn();
        Run(1.5f);
        // The 7 engine parts won from the card pay car 0's first engine level.
        Garage.Upgrade(GarageController.Engine);
        Assert.Equal(1, CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("engineLevelcar0"));
        Assert.Equal(0, PlayerAssets.GetValue(PlayerAssets.Engine));
        NoErrors();
    }

    [Fact]
    public void AChanceCostsGeoAtARisingPrice()
    {
        StartGame(3);
        // 10 gems plus 90 makes 100. The first chance costs 10.
        PlayerAssets.Add(PlayerAssets.GEM, 90);
        Box.CreateBox(RewardController.SMALL_BOX_3, 0);
        Run(0.1f);
        Assert.Equal("10", Find<Text>("Chance Cost").text);
        Box.GetChance();
        Box.GetChance();
        Box.GetChance();
        Run(0.1f);
        // Three chances cost 85 gems in all, and the next would cost 100.
        Assert.Equal(15, PlayerAssets.GetValue(PlayerAssets.GEM));
        Assert.Equal("100", Find<Text>("Chance Cost").text);
        Box.GetChance();
        Assert.Equal(3, Box.chances);
        Assert.Equal(15, PlayerAssets.GetValue(PlayerAssets.GEM));
        // With 15 gems the fourth chance is refused: chances stay 3, no gems are spent and the
        // no-gem animator shows.
        Assert.True(Box.nogeo.GetBool("Show"));
    }

    [Fact]
    public void TheAdsCardGivesItsGiftOnlyForAWatchedAd()
    {
        StartGame(3);
        Box.CreateBox(RewardController.SMALL_BOX_3, 1);
        Run(0.1f);
        RewardItem ads = Card(0);
        ads.Init(RewardItem.ADS, 4);
        ads.pay();
        float before = Winnings();
        // An unwatched ad adds nothing anywhere in Winnings.
        ads.ME();
        Run(1);
        Assert.Equal(before, Winnings());
        TapsellManager.instance.nextAdWatched = true;
        ads.ME();
        Run(1);
        Assert.True(Winnings() > before);
        // Both card ads, watched or not, are requested from the card zone.
        Assert.Equal(new[] { AdsManager.CARD_ZONE, AdsManager.CARD_ZONE }, TapsellManager.instance.requests);
        NoErrors();
    }
}

public class MusicTests : Game
{
    /// <summary>
    /// Each test calls Launch itself, after setting prefs or a folder.
    /// </summary>
    public MusicTests() : base(false) { }

    static AudioSource Source { get { return MusicPlayer.instance.source; } }

    /// <summary>
    /// Runs the game in a folder whose "C://music/" (the editor's music folder) holds these WAV
    /// files; an .ogg track there is not audio.
    /// </summary>
    static void InFolder(Action test, params string[] tracks)
    {
        string old = Environment.CurrentDirectory;
        // Nested under a fresh temporary folder, so every test gets an empty music folder of its
        // own.
        string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "music-" + Guid.NewGuid(), "C:", "music")).FullName;
        foreach (string track in tracks)
        {
            // Only the file name matters here. Its text content makes the load fail.
            if (track.EndsWith(".ogg"))
            {
                File.WriteAllText(Path.Combine(dir, track), "not audio");
                continue;
            }
            var wav = new BinaryWriter(File.Create(Path.Combine(dir, track)));
            // A standard 44-byte WAV header: RIFF size is 36 plus the data length, then a 16-byte
            // PCM fmt chunk. It describes mono, 8000 samples per second, 8 bits, so 8000 bytes per
            // second.
            wav.Write("RIFF".ToCharArray()); wav.Write(36 + 80000); wav.Write("WAVEfmt ".ToCharArray());
            wav.Write(16); wav.Write((short)1); wav.Write((short)1); wav.Write(8000); wav.Write(8000);
            wav.Write((short)1); wav.Write((short)8); wav.Write("data".ToCharArray()); wav.Write(80000);
            // 80000 bytes at 8000 bytes per second gives each track 10 s.
            wav.Write(new byte[80000]);
            wav.Dispose();
        }
        // A file that is not audio, which the player must ignore.
        File.WriteAllText(Path.Combine(dir, "notes.txt"), "");
        Environment.CurrentDirectory = Path.GetDirectoryName(Path.GetDirectoryName(dir));
        Application.isEditor = true;
        UniAndroidPermission.granted = true;
        try
        {
            Launch();
            StartGame(3);
            test();
        }
        finally
        {
            // Restored even when the test fails, so later tests see the normal working folder.
            Environment.CurrentDirectory = old;
        }
    }

    [Fact]
    public void WithoutPermissionTheDefaultTrackPlaysInGamePlayAndThePauseDialogStopsIt()
    {
        Launch();
        // With no permission granted, the menu plays nothing. Music starts only in game play.
        Assert.False(Source.isPlaying);
        StartGame(3);
        Assert.True(Source.isPlaying);
        Assert.Equal("default music", Find<Text>("Music Name").text);
        PauseDialogController.instance.PlayOrStopMusic();
        Run(0.1f);
        Assert.False(Source.isPlaying);
        // Stopping from the pause dialog is saved as "Music" = 0.
        Assert.Equal(0, PlayerPrefs.GetInt("Music"));
        Assert.True(Active("Play Icon") && !Active("Stop Icon"));
        PauseDialogController.instance.PlayOrStopMusic();
        PauseDialogController.instance.SeekMusic(1);
        Run(0.1f);
        Assert.True(Source.isPlaying && Active("Stop Icon"));
        // With only the default track, seeking forward lands on it again.
        Assert.Equal("default music", Source.clip.name);
        NoErrors();
    }

    [Fact]
    public void MusicSavedOffStaysOffInGamePlayUntilThePauseDialogPlaysIt()
    {
        PlayerPrefs.SetInt("Music", 0);
        Launch();
        StartGame(3);
        Assert.False(Source.isPlaying);
        PauseDialogController.instance.PlayOrStopMusic();
        Run(0.1f);
        Assert.True(Source.isPlaying);
        Assert.Equal("default music", Find<Text>("Music Name").text);
        NoErrors();
    }

    [Fact]
    public void ATrackThatFailsToLoadIsPassedOver()
    {
        InFolder(() =>
        {
            Run(12);
            // After 12 s, longer than one 10 s track, a.wav is playing and the bad file has been
            // passed over.
            Assert.Equal("a.wav", Source.clip.name);
            Assert.True(Source.isPlaying);
            NoErrors();
        }, "a.wav", "bad.ogg");
    }

    [Fact]
    public void AnEmptyFolderPlaysTheDefaultTrack()
    {
        // A folder with no audio files falls back to the default track.
        InFolder(() => Assert.Equal("default music", Source.clip.name));
    }

    [Fact]
    public void FolderTracksPlayInTurnWrapBothWaysAndMoveOn3sBeforeTheEnd()
    {
        InFolder(() =>
        {
            string first = Source.clip.name;
            Assert.True(Source.isPlaying);
            Assert.Equal(10, Source.clip.length, 3);
            Run(6);
            string second = Source.clip.name;
            // The two tracks may start in either order, so only the pair is compared.
            Assert.Equal(new[] { "a.wav", "b.wav" }, new[] { first, second }.OrderBy(n => n));
            PauseDialogController.instance.SeekMusic(1);
            // With two tracks, seeking forward from the second wraps to the first, and seeking
            // back wraps again.
            Assert.Equal(first, Source.clip.name);
            PauseDialogController.instance.SeekMusic(-1);
            Assert.Equal(second, Source.clip.name);
            Run(0.1f);
            // The shown name updates a moment after the seek.
            Assert.Equal(second, Find<Text>("Music Name").text);
            NoErrors();
        }, "a.wav", "b.wav");
    }
}
