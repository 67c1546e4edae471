/*
 * Keeps one persistent music player across scenes. When storage permission is granted, it lists
 * the .ogg, .wav and .mp3 files in a music folder and streams them in one at a time through
 * LoadFile; otherwise it plays defaultMusic. Playback runs only in scene index 2 while the "Music"
 * preference is on. Each frame it advances to the next file three seconds before the current clip
 * ends. Seek chooses the track, LoadFile loads it, and PlayAudio assigns it and starts it when
 * allowed.
 */
using UnityEngine;
using System.IO;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using ArabicSupport;
using UnityEngine.Audio;

public class MusicPlayer : MonoBehaviour
{
    public static MusicPlayer instance;
    public AudioMixerGroup musicMixer;
    public AudioMixerGroup sfxMixer;
    public List<FileInfo> pathes;
    /// <summary>
    /// Index into soundFiles of the current track; it is serialized but hidden in the Inspector.
    /// </summary>
    [SerializeField]
    [HideInInspector]
    int currentIndex;
    private FileInfo[] soundFiles;
    List<string> validExtensions = new List<string> { ".ogg", ".wav", ".mp3" };
    string absolutePath = "/mnt/sdcard/music";
    public AudioSource source;
    public AudioClip defaultMusic;
    public bool isPlaying = true;
    private bool isloaded;
    private bool ispermited = false;
    void Awake()
    {
        MakeSingleTon();
        ReqPermition();
        
        
       
    }
    void Start()
    {
        if (Application.isEditor)
        {
            // Start swaps in the editor folder before ReloadSounds reads absolutePath; Awake does
            // not use the path.
            absolutePath = "C://music/";
        }
        if (source == null)
        {
            source = gameObject.AddComponent<AudioSource>();
        }
        Init();
        ReloadSounds();
    }
   
	void ReqPermition()
	{
       // The callbacks record the user's answer in ispermited.
       UniAndroidPermission.RequestPremission(AndroidPermission.WRITE_EXTERNAL_STORAGE,
                      () => { // ok callback
                          ispermited = true;
                      },
                      () => { // cancel callback
                          ispermited = false;
                      });
	}
    void MakeSingleTon()
    {
        // The first instance survives scene loads; any later copy destroys its own GameObject.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
       if (instance != this)
        {
            Destroy(gameObject);
        }
    }
    void Init()
    {
        // The preference defaults to 1, so music is on until PlayOrStop stores 0.
        if (PlayerPrefs.GetInt("Music", 1) == 1)
            isPlaying = true;
        else
            isPlaying = false;
    }
    void Update()
    {
        CheckToPlayNext();        
    }
    void CheckToPlayNext()
    {
        // Outside scene index 2 the source is paused every frame.
        if (Application.loadedLevel != 2)
        {
            source.Pause();
            return;
        }
        if (isPlaying == false)
        {
            source.Pause();
            return;
        }
        // Three seconds before the clip ends, Seek(1) moves on to the next file.
        if (source.time > source.clip.length - 3)
        {
            Seek(1);
        }
       
    }
    #region ui events

    /// <summary>
    /// d = 1 steps forward with wraparound and d = -1 steps back with wraparound; for example, with
    /// 3 files, index 2 goes to 0 and index 0 goes to 2. d = 0 replays clip, and other values
    /// reload the current index. With no files, defaultMusic plays.
    /// </summary>
    public void Seek(int d)
    {
        Init();
        if (soundFiles == null || soundFiles.Length == 0)
        {
            currentIndex = 0;
            PlayAudio(defaultMusic);
            return;
        }
        if (d == 1)
           currentIndex = (currentIndex + 1) % soundFiles.Length;
        else if (d == -1)
        {
            currentIndex -= 1;
            if (currentIndex < 0)
                currentIndex = soundFiles.Length - 1;
        }
        else if (d == 0)
        {
            // Replays whatever LoadFile last produced without touching the disk.
            PlayAudio(clip);
            return;
        }
        isPlaying = true;
        if (UniAndroidPermission.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE))
        {
            // The load is asynchronous, so the new track starts only when the coroutine finishes.
            StartCoroutine(LoadFile(soundFiles[currentIndex].FullName, true));
        }
        else
        {
            currentIndex = 0;
            PlayAudio(defaultMusic);
            return;
        }
    }
    /// <summary>
    /// Always assigns the clip, but starts it only while music is enabled and scene index 2 is
    /// loaded.
    /// </summary>
    void PlayAudio(AudioClip c)
    {
        source.clip = c;
        if (isPlaying == false)
            return;
        if (Application.loadedLevel != 2)
            return;

        source.Play();
    }

    /// <summary>
    /// Pause and Play keep the playback position, and the new state is persisted for the next Init.
    /// </summary>
    public void PlayOrStop()
    {
        if (isPlaying)
        {
            source.Pause();
            PlayerPrefs.SetInt("Music", 0);
        }
        else
        {
            source.Play();
            PlayerPrefs.SetInt("Music", 1);
        }
        isPlaying = !isPlaying;
    }

    #endregion

    void ReloadSounds()
    {
        if (UniAndroidPermission.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE))
        {
            DirectoryInfo dir = new DirectoryInfo(absolutePath);
            // List.Contains compares case-sensitively, so a file named with ".MP3" is skipped.
            soundFiles = dir.GetFiles().Where(f => IsValidFileType(f.Name)).ToArray();
            // The first file found plays; an empty folder falls back to Seek(0), which plays
            // defaultMusic.
            if (soundFiles.Length>0)
                StartCoroutine(LoadFile(soundFiles[0].FullName, true));
            else
                Seek(0);
        }
        else
        {
            Seek(0);
        }
        isloaded = true;
    }
    bool IsValidFileType(string fileName)
    {
        return validExtensions.Contains(Path.GetExtension(fileName));
    }
   public AudioClip clip;
    private bool isLoadig;
    /// <summary>
    /// isLoadig admits one load at a time; a call made while a load is running returns at once and
    /// its request is dropped.
    /// </summary>
    IEnumerator LoadFile(string path, bool play)
    {
        if (isLoadig == false)
        {
            isLoadig = true;
            WWW www = new WWW("file:///" + path);
            clip = www.GetAudioClip(true);
            // Waits frame by frame until the streamed clip can start, or its load has failed.
            while (!clip.isReadyToPlay && string.IsNullOrEmpty(www.error))
                yield return www;

            clip.name = Path.GetFileName(path);
            print("done loading musics");
            if (play)
                PlayAudio(clip);
            isLoadig = false;
        }
    }

    /// <summary>
    /// Acts only when music is enabled but the source is idle, and replays through Seek(0).
    /// </summary>
    public void PlayMusic()
    {
        if (isPlaying && !source.isPlaying)
        {
            Seek(0);
        }
    }
    public void LoadNext()
    {
        Seek(1);
    }
}
