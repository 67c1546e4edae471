/*
 * Runs the menu scene. It swaps animated sub-menu panels by integer id, moves the main camera
 * between a saved free pose and close-ups of parts on the selected car, and starts game modes by
 * writing PlayerPrefs and then loading the "Loader" scene. OpenMenu is the entry point for panel
 * changes: it restarts one coroutine that hides every panel, waits, deactivates them all and shows
 * the requested one, so the latest request wins. Camera moves share one coroutine handle and the
 * isCameraBusy flag. SetCameraBusy saves the current pose into cameraTransform before a close-up,
 * and SetCameraFree returns the camera there only while the flag is set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;

public class MenuController : MonoBehaviour {

    /// <summary>
    /// Static handle other scripts use to reach the menu; it is assigned in Awake, so the last
    /// MenuController to wake replaces any earlier one.
    /// </summary>
    public static MenuController instance;
    /// <summary>
    /// Set while the camera is at, or moving to, a part close-up; SetCameraFree moves it back only
    /// when this is true.
    /// </summary>
    public bool isCameraBusy = false;
    void Awake()
    {
        // Restores a normal time scale on scene load; every WaitForSeconds delay in these
        // coroutines runs on scaled time and would never finish at 0.
        Time.timeScale = 1;
        MakeSingleTon();
    }
    void Start()
    {
        // Empty object whose transform stores the free camera pose; it must exist before
        // SetCameraBusy or SetCameraFree runs.
        cameraTransform = new GameObject("CameraTransform").transform;
        OpenMenu(Main_Menu);
        // The banner stays hidden once the TELEGRAM key exists, and OpenTelegram writes that key
        // on first use.
        telegramView.SetActive(!PlayerPrefs.HasKey(TELEGRAM));
        // Banner ads are enabled for any stored "noads" value other than 1.
        if (ObscuredPrefs.GetInt("noads") != 1)
        {
            AdadPlugin.instance.EnableBannerAds();
        }
    }
    void MakeSingleTon()
    {
        instance = this;
    }
    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Panels indexed by the menu id constants below (Main_Menu 0 to Setting 16), so element order
    /// must match those ids; each panel needs an Animator with a "show" bool.
    /// </summary>
    public GameObject[] subMenus;


    /// <summary>
    /// Only clears the "show" bool, leaving panels active so their hide animations can play before
    /// CloseAll.
    /// </summary>
    void HideAll()
    {
        for (int i = 0; i < subMenus.Length; i++)
            subMenus[i].GetComponent<Animator>().SetBool("show", false);
    }
    /// <summary>
    /// Deactivates every panel; OpenMenu_C calls it only after the hide delay.
    /// </summary>
    void CloseAll()
    {
        for (int i = 0; i < subMenus.Length; i++)
            subMenus[i].SetActive(false);
    }
    /// <summary>
    /// Activates the panel before setting the bool, because the Animator of an inactive object does
    /// not run.
    /// </summary>
    void Show(int id)
    {
        subMenus[id].SetActive(true);
        subMenus[id].GetComponent<Animator>().SetBool("show", true);
    }

    /// <summary>
    /// Handle of the pending panel switch, kept so a newer OpenMenu can cancel it.
    /// </summary>
    Coroutine currentView;
    public void OpenMenu(int id)
    {
        // Cancelling the old switch stops an earlier request from showing its panel late:
        // OpenMenu(1) followed within a second by OpenMenu(12) ends with only panel 12 shown.
        if (currentView != null)
            StopCoroutine(currentView);
        currentView = StartCoroutine(OpenMenu_C(id));
        // Opening the race dialog has a 1 in 7 chance (Random.Range(0,7) gives 0 to 6) of also
        // opening mini dialog 1, unless "voted" is 1.
        if (id == Race_Dialog && Random.Range(0, 7) == 1 && PlayerPrefs.GetInt("voted") != 1)
            MiniDialogsController.instance.Open(1);
        // The shop returns the camera to its free pose and has GarageController show the selected
        // car.
        if (id == Shop_Dialog)
        {
            SetCameraFree();
            GarageController.instance.ShowCar(GarageController.instance.selectedCarId);
        }
    }
    /// <summary>
    /// Hide animations start, then one scaled second later every panel is deactivated and only the
    /// requested one is activated with its show animation.
    /// </summary>
    IEnumerator OpenMenu_C(int id)
    {
        HideAll();
        yield return new WaitForSeconds(1);
        CloseAll();
        Show(id);
    }
    /// <summary>
    /// Single-object helpers: OpenObject waits half a second and then activates and animates in;
    /// CloseObject animates out first and deactivates after half a second.
    /// </summary>
    IEnumerator OpenObject(GameObject g)
    {
        yield return new WaitForSeconds(0.5f);
        g.SetActive(true);
        g.GetComponent<Animator>().SetBool("show", true);

    }
    IEnumerator CloseObject(GameObject g)
    {
        g.GetComponent<Animator>().SetBool("show", false);
        yield return new WaitForSeconds(0.5f);
        g.SetActive(false);
    }

    /// <summary>
    /// World-space view whose WorldSportingController is handed the selected car's sportingPoints
    /// positions each time the sporting menu opens.
    /// </summary>
    public GameObject sportingView;
    public void OpenSportingMenu()
    {
        OpenMenu(Sporting_Menu);
        // Points come from GarageController's currently selected car, so selectedCarId must index
        // a valid car here.
        sportingView.GetComponent<WorldSportingController>().SetPoints(GarageController.instance.cars[GarageController.instance.selectedCarId].GetComponent<CarViewController>().sportingPoints.positions);
        StartCoroutine(OpenObject(sportingView));
        SetCameraFree();
    }
    /// <summary>
    /// Leaves the sporting menu for the given panel id while the world view fades out at the same
    /// time.
    /// </summary>
    public void CloseSportingMenu(int id)
    {
        OpenMenu(id);
        StartCoroutine(CloseObject(sportingView));
    }


    /// <summary>
    /// Same steps as OpenSportingMenu plus re-showing the selected car; used when returning from a
    /// part panel.
    /// </summary>
    public void BackToSportiongMenu()
    {
        OpenMenu(Sporting_Menu);
        sportingView.GetComponent<WorldSportingController>().SetPoints(GarageController.instance.cars[GarageController.instance.selectedCarId].GetComponent<CarViewController>().sportingPoints.positions);
        StartCoroutine(OpenObject(sportingView));
        SetCameraFree();
        GarageController.instance.ShowCar(GarageController.instance.selectedCarId);
    }
    // opend dialog
    public const int Main_Menu = 0;
    /// <summary>
    /// The ids run contiguously from 0 to 16, matching subMenus indices, and also serve as the
    /// cases in CloseSportingAndSetCamera.
    /// </summary>
    public const int Sporting_Menu = 1;
    public const int Sporting_Colors = 2;
    public const int Sporting_Lables = 3;
    public const int Sporting_WindowS = 4;
    public const int Sporting_Rims = 5;
    public const int Sporting_Spoiler = 6;
    public const int Sporting_Roof = 7;
    public const int Sporting_Hood = 8;
    public const int Sporting_Plate = 9;
    public const int Sporitng_Height = 10;

    public const int Upgrade_Menu = 11;
    public const int Shop_Dialog = 12;
    public const int Race_Dialog = 13;
    public const int Diff_Dialog = 14;
    public const int Sporitng_Beep = 15;
    public const int Setting = 16;

    public Transform cameraTransform;
    public CameraPositions[] camPositions;
    /// <summary>
    /// Each part view moves the camera to that part's position on the car. Other ids leave the
    /// camera where it is.
    /// </summary>
    public void CloseSportingAndSetCamera(int id)
    {
        Debug.Log(id);
        OpenMenu(id);
        StartCoroutine(CloseObject(sportingView));
        // p stays null for ids without a close-up (for example Sporting_Colors, 2), and then
        // isCameraBusy is left unchanged as well.
        Transform p = null;
        switch (id)
        {
            // Besides moving the camera, the plate view also opens the plate input field through
            // GarageController.
            case Sporting_Plate:
                p = GarageController.instance.cars[GarageController.instance.selectedCarId].GetComponent<CarViewController>().cameraPositions.positions[CameraPositions.PLATE];
                GarageController.instance.OpenPlateField();
                break;
            case Sporting_Rims:
                p = GarageController.instance.cars[GarageController.instance.selectedCarId].GetComponent<CarViewController>().cameraPositions.positions[CameraPositions.RIMS];
                break;
            case Sporting_WindowS:
                p = GarageController.instance.cars[GarageController.instance.selectedCarId].GetComponent<CarViewController>().cameraPositions.positions[CameraPositions.WINDOW];
                break;
            case Sporting_Roof:
                p = GarageController.instance.cars[GarageController.instance.selectedCarId].GetComponent<CarViewController>().cameraPositions.positions[CameraPositions.ROOF];
                break;
            case Sporting_Hood:
                p = GarageController.instance.cars[GarageController.instance.selectedCarId].GetComponent<CarViewController>().cameraPositions.positions[CameraPositions.HOOD];
                break;
            case Sporting_Spoiler:
                p = GarageController.instance.cars[GarageController.instance.selectedCarId].GetComponent<CarViewController>().cameraPositions.positions[CameraPositions.SPOILER];
                break;
            case Sporitng_Height:
                p = GarageController.instance.cars[GarageController.instance.selectedCarId].GetComponent<CarViewController>().cameraPositions.positions[CameraPositions.HEIGHT];
                break;
        }
        if (p != null)
        {
            // The current pose is saved before moving, so SetCameraFree can return to it; keepBusy
            // true leaves the flag set once the move ends.
            SetCameraBusy();
            MoveCamera(Camera.main.transform, p, 0.2f, true);
        }
    }

    /// <summary>
    /// One shared handle, so a new camera move cancels the running one instead of two coroutines
    /// driving the same transform.
    /// </summary>
    Coroutine cameraMove;
    void MoveCamera(Transform objectToMove, Transform p, float speed, bool keepBusy)
    {
        if (cameraMove != null)
            StopCoroutine(cameraMove);
        cameraMove = StartCoroutine(MoveFromTo(objectToMove, p, speed, keepBusy));
    }
    IEnumerator MoveFromTo(Transform objectToMove, Transform p, float speed, bool keepBusy)
    {

        // t advances by speed divided by the starting distance, per physics tick. Example: speed
        // 0.2, distance 2 and fixedDeltaTime 0.02 give a step of 0.002. Each tick lerps from the
        // already moved pose with a growing t, so the motion eases out and closes the gap long
        // before t reaches 1.
        float step = (speed / (objectToMove.position - p.position).magnitude) * Time.fixedDeltaTime;
        float t = 0;
        while (t <= 1.0f)
        {

            // Stops early once both the Euler-angle difference and the distance are under 0.01.
            if ((objectToMove.eulerAngles - p.eulerAngles).magnitude < 0.01f && (objectToMove.position - p.position).magnitude < 0.01f)
                break;
            t += step;
            objectToMove.position = Vector3.Lerp(objectToMove.position, p.position, t);
            objectToMove.rotation = Quaternion.Lerp(objectToMove.rotation, p.rotation, t);
            // Waits one physics step so each iteration matches the fixedDeltaTime used to compute
            // step.
            yield return new WaitForFixedUpdate();
        }
        // Only the position snaps to the target; the rotation keeps its last lerped value.
        objectToMove.position = p.position;
        // The camera counts as busy only after a move that was started with keepBusy true.
        isCameraBusy = keepBusy;
    }

    /// <summary>
    /// Does nothing when the camera is already free; otherwise it glides back to the saved pose,
    /// and the move clears the flag when it finishes (keepBusy false).
    /// </summary>
    void SetCameraFree()
    {
        if (!isCameraBusy)
            return;
        MoveCamera(Camera.main.transform, cameraTransform, 0.2f, false);
    }

    /// <summary>
    /// The flag is set at once, before the move ends, so a SetCameraFree call during the approach
    /// still sends the camera back.
    /// </summary>
    void SetCameraBusy()
    {
        isCameraBusy = true;
        cameraTransform.position = Camera.main.transform.position;
        cameraTransform.rotation = Camera.main.transform.rotation;
    }


    /// <summary>
    /// Button ids: 0 racing, which opens the difficulty dialog (SetDifficulty loads the scene
    /// later); 1 police; 2 destination; 3 free ride; 4 does nothing. Any other id skips game_type
    /// and loads straight away, keeping whatever game_type was saved before.
    /// </summary>
    public void RacingBtn(int id)
    {
        // Stores the target scene name under "Scene" before the "Loader" scene is opened.
        PlayerPrefs.SetString("Scene", "GamePlay");
        switch (id)
        {
            case 3:
                PlayerPrefs.SetInt("game_type", GameState.GAME_FREE_RIDE);
                break;
            case 2:
                PlayerPrefs.SetInt("game_type", GameState.GAME_DESTINATION);
                break;
            case 1:
                PlayerPrefs.SetInt("game_type", GameState.GAME_POLICE);
                break;
            case 4:
                return;
            case 0:
                PlayerPrefs.SetInt("game_type", GameState.GAME_RACING);
                OpenMenu(Diff_Dialog);
                return;
        }

        SceneManager.LoadScene("Loader");
        
    }

    /// <summary>
    /// Final step of the racing path: RacingBtn(0) has already stored game_type, and this stores
    /// the difficulty id under "diff".
    /// </summary>
    public void SetDifficulty(int id)
    {
        PlayerPrefs.SetInt("diff", id);
        SceneManager.LoadScene("Loader");
    }

    public GameObject telegramView;
    public GameObject rewadAdsView;
    const int five = 5;

    public const string TELEGRAM = "joinedTelegram";
    /// <summary>
    /// The reward is granted once. The first call adds 25 to "lightUnderCar" and writes the
    /// TELEGRAM key; the stored 0 does not matter, because only HasKey is checked.
    /// </summary>
    public void OpenTelegram()
    {
        Application.OpenURL("https://t.me/example_channel");
        if (!PlayerPrefs.HasKey(TELEGRAM))
        {
            UpdateCarView.ChangeUp("lightUnderCar", 25f);
            PlayerPrefs.SetInt(TELEGRAM, 0);
        }
        telegramView.SetActive(false);
    }
    public void OpenInstagram()
    {
        // Builds an Android intent through Java interop (ACTION_EDIT, a parsed URI, a target
        // package) and starts it from Unity's current activity, so it applies only to Android
        // builds.
        AndroidJavaClass iClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");

        intentObject.Call<AndroidJavaObject>("setAction", iClass.GetStatic<string>("ACTION_EDIT"));

        //add data to the intent
        intentObject.Call<AndroidJavaObject>("setData", uriClass.CallStatic<AndroidJavaObject>("parse", "t.me/example_channel"));
        intentObject.Call<AndroidJavaObject>("setPackage", "com.farsitel.bazaar");

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);
    }

    /// <summary>
    /// Shows the rewarded ad and hides its button; the button comes back after 30 scaled seconds.
    /// </summary>
    public void ShowAdsForMonday()
    {
        AdsManager.instance.ShowRewardedMonday();
        StartCoroutine(HidAndShowRewardAds());
    }
    IEnumerator HidAndShowRewardAds()
    {
        rewadAdsView.SetActive(false);
        yield return new WaitForSeconds(30);
        rewadAdsView.SetActive(true);
    }
}
