/*
 * Runs one gameplay session. In Awake it slows time for a short start animation, stores Menu under
 * the Scene key and sets up the player's car. In Start it reads the chosen mode from PlayerPrefs
 * and enables the matching racing, mission or traffic objects. It owns the player's NOS charge,
 * which is saved every five seconds as a fraction of the maximum, so the charge carries across
 * cars with different capacities. Other scripts reach it through the static instanse field, and UI
 * buttons call its pause, resume, reload, NOS and horn methods.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameState : MonoBehaviour
{
    public static GameState instanse;
    /// <summary>
    /// Current and maximum NOS; ObscuredFloat from the Anti-Cheat Toolkit keeps the values masked
    /// in memory. InitNos replaces both.
    /// </summary>
    public ObscuredFloat nos = 200;
    public ObscuredFloat maxNos = 200;
    /// <summary>
    /// One of the GAME_ constants, read in Start; the PlayerPrefs default of 0 means racing.
    /// </summary>
    public int gameType = 0;
    /// <summary>
    /// Seconds until the next free-ride interstitial ad: the first comes after 60 seconds and later
    /// ones every 300.
    /// </summary>
    float time_to_show_ads = 60;
    public const int GAME_RACING = 0;
    public const int GAME_POLICE = 1;
    public const int GAME_DESTINATION = 2;
    public const int GAME_FREE_RIDE = 3;
    public const int GAME_STORY = 4;
    public const int GAME_BE_POLICE = 5;

    public const string GAME_TYPE = "game_type";
    public const string DIFFICULTY = "diff";
    public const string NOS_VALUE = "nos_value";

    public Material sampleMaterial;
    public bool gameEnded;
   

    public GameObject gamePlayStart;
    public MissitionsMaster missition;
    public GameObject aITraffic;
    public GameObject policeTraffic;
    public RacingMaster racing;
    public AudioSource beep;
    public Animator nogeo;
    public int beepid;
    public GameObject[] playerCars;
   
    void Awake()
    {
        Application.targetFrameRate = 50;
        MakeSingleton();
        // At a time scale of 0.1, the 0.25-second wait in AnimateStartGame lasts about 2.5 real
        // seconds before time returns to normal.
        Time.timeScale = 0.1f;
        StartCoroutine(AnimateStartGame());
        PlayerPrefs.SetString("Scene","Menu");
        InitPlayerCar();
    }
    /// <summary>
    /// The car chosen in the garage (the first car when none was) becomes the player's car, with
    /// its look, powers, NOS and horn.
    /// </summary>
    void InitPlayerCar()
    {
        // The default is the first car's nameId, so with no saved choice playerCars[0] is used.
        // Every car whose nameId does not match is deactivated.
        string nameId = ObscuredPrefs.GetString("selectedCarID", playerCars[0].GetComponent<CarBasicInfo>().nameId);
        foreach (GameObject g in playerCars)
        {
            CarBasicInfo cbi = g.GetComponent<CarBasicInfo>();
            bool chosen = cbi.nameId == nameId;
            g.SetActive(chosen);
            if (!chosen)
                continue;
            Car car = new Car();
            car.Load(nameId);
            g.GetComponentInChildren<ExtraController>().ShowCar(car);
            RCC_CarControllerV3 controller = g.GetComponent<RCC_CarControllerV3>();
            // Top speed, torque, steering and NOS capacity are computed by PowerManager from the
            // car's base info and the loaded Car.
            controller.maxspeed = PowerManager.calPower(PowerManager.Speed, cbi, car, -1);
            controller.engineTorque = PowerManager.calPower(PowerManager.Acceleration, cbi, car, -1);
            controller.steerAngle = PowerManager.calPower(PowerManager.Controll, cbi, car, -1);
            InitNos(PowerManager.calPower(PowerManager.NOS, cbi, car, -1));
            beepid = car.beepSound;
            // GearViewer, NOSEffector and similar scripts read RCC_Camera.instance.playerCar in
            // their Start, and Awake runs before any Start.
            RCC_Camera.instance.SetPlayerCar(g);
        }
    }
    public void InitNos(float maxNos)
    {
        this.maxNos = maxNos;
        // The saved value is a fraction: 0.5 with maxNos 300 gives 150. With nothing saved, the
        // default of 1 starts NOS full.
        nos = ObscuredPrefs.GetFloat(NOS_VALUE, 1) * maxNos;
    }
    IEnumerator saveNos()
    {
        // WaitForSeconds uses scaled time, so saving stops while Time.timeScale is 0. The
        // coroutine starts itself again to repeat every five seconds.
        yield return new WaitForSeconds(5);
        ObscuredPrefs.SetFloat(NOS_VALUE, nos / maxNos);
        StartCoroutine(saveNos());
    }
    IEnumerator AnimateStartGame()
    {
        // Turning the object off before on makes it activate afresh even if it was already active.
        gamePlayStart.SetActive(false);
        gamePlayStart.SetActive(true);
        yield return new WaitForSeconds(0.25f);
        Time.timeScale = 1;
    }
    void MakeSingleton()
    {
        instanse = this;
    }

    // Update is called once per frame
    void Update()
    {
        if (gameType == GAME_FREE_RIDE)
        {
            time_to_show_ads-=Time.deltaTime;
            if (time_to_show_ads < 0)
            {
                time_to_show_ads = 300;
                AdsManager.instance.ShowInterstetial();
            }
        }
    }
    void Start()
    {
        // Start runs after every Awake, so the player car is ready before a mode begins. Police
        // and destination modes share the mission master but use different traffic. GAME_STORY
        // only enables the racing object, and GAME_BE_POLICE enables nothing here.
        gameType = PlayerPrefs.GetInt(GAME_TYPE);
        StartCoroutine(saveNos());
        switch (gameType)
        {
            case GAME_RACING:
                racing.gameObject.SetActive(true);
                racing.Do();
                break;
            case GAME_DESTINATION:
                missition.gameObject.SetActive(true);
                aITraffic.SetActive(true);
                missition.Do();
                break;
            case GAME_POLICE:
                missition.gameObject.SetActive(true);
                policeTraffic.SetActive(true);
                missition.Do();
                break;
            case GAME_FREE_RIDE:
                missition.gameObject.SetActive(true);
                aITraffic.SetActive(true);
                missition.FreeRiding();
                break;
            case GAME_BE_POLICE:
                break;
            case GAME_STORY:
                racing.gameObject.SetActive(true);
                break;
        }
        MusicPlayer.instance.PlayMusic();
        AdadPlugin.instance.DisableBannerAds();
    }
    void InitGame()
    {
       
       
    }
   
    GameObject InstantiateNewAiCar(int car_id, int color_id, int lable_id, int w_color_id, Transform position)
    {
        Material mat = new Material(sampleMaterial);
        Material win = new Material(sampleMaterial);
        return null;
    }
    public void PausGame()
    {
        SetGameAudios(false);
        // A time scale of 0 freezes physics and scaled timers such as the NOS save. Sounds are
        // silenced separately, because AudioSources keep playing regardless of time scale.
        Time.timeScale = 0;
        PauseDialogController.instance.SetView(true);
    }
    public void RunGame()
    {
        SetGameAudios(true);
        Time.timeScale = 1;
        PauseDialogController.instance.SetView(false);
    }
    void SetGameAudios(bool state)
    {
        // Only objects tagged GameAudio are affected, and each must have an AudioSource.
        foreach (GameObject item in GameObject.FindGameObjectsWithTag("GameAudio"))
        {
            item.GetComponent<AudioSource>().enabled = state;
        }
        
    }
    public void NOSButton()
    {
         RCC_Camera.instance.playerCar.GetComponent<RCC_CarControllerV3>().SetNOS();
    }
    public void ResetBtn()
    {
        // Both buttons go through the Loader scene after storing the target scene under the Scene
        // key; GamePlay restarts the session.
        PlayerPrefs.SetString("Scene", "GamePlay");
        SceneManager.LoadScene("Loader");
    }
    public void GarageBtn()
    {
        PlayerPrefs.SetString("Scene", "Menu");
        SceneManager.LoadScene("Loader");
    }
    public void ChargeNosBtn()
    {
        AdsManager.instance.ShowRewardedNos();
    }
    public void ChargeNOSWithGeometryBtn()
    {
        // A refill costs 10 of lightUnderCar. When the check fails, the nogeo Show trigger fires
        // if that animator is assigned; otherwise mini dialog 0 opens. In both cases NOS is left
        // untouched.
        if (!UpdateCarView.CheckValue("lightUnderCar", 10))
        {
            if(nogeo != null)
            {
                nogeo.SetTrigger("Show");
            }
            else
            {
                MiniDialogsController.instance.Open(0);
            }
            return;
        }
        UpdateCarView.ChangeDown("lightUnderCar", 10);
        instanse.nos = instanse.maxNos;
    }
    public void ShotBeep()
    {
        // Stopping first makes a repeat press restart the horn from the beginning. beepid, taken
        // from the car in InitPlayerCar, indexes GeneralData's beep list.
        beep.Stop();
        beep.clip = GeneralData.Instance.beeps[beepid];
        beep.Play();
    }
}
