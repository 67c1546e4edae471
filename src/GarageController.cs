/*
 * Runs the garage screen. It keeps one selected car, shows its model, and copies the car's saved
 * look into the sliders and plate field. Paint, part, height and plate changes are written into
 * the Car record and onto the view's extra component. Buying, saving and upgrading first check
 * balances with UpdateCarView.CheckValue, then take them with ChangeDown, then call Car.Save. The
 * chosen index is kept in selectedCarId and stored in ObscuredPrefs, so the next load shows the
 * same car. ShowCar must run before any setter, because it sets both selectedCar and carView.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using ArabicSupport;
using UnityEngine.Rendering;

public class GarageController : MonoBehaviour {
    /// <summary>
    /// Set in Awake by MakeSingleton. UpInfoController reads the selection and UpView through it.
    /// </summary>
    public static GarageController instance;
    public CarViewController carView;
    /// <summary>
    /// ShowCar replaces this with a new Car, and the setters below write into it. In this class it
    /// is saved only in BuySelectedCar, SaveGeometry, SaveCash and Upgrade.
    /// </summary>
    public Car selectedCar;
    //sliders
    public Slider bodyMetalic;
    public Slider bodySmooth;
    public Slider lableMetalic;
    public Slider lableSmooth;
    public Slider rimsMetalic;
    public Slider rimsSmooth;
    public Slider windowMetalic;
    //input filed
    public Slider HeightSlider;
    public InputField plateField;
    //list of all cars
    public GameObject[] cars;
    /// <summary>
    /// Horn source; SetBeep swaps its clip.
    /// </summary>
    public AudioSource beep;
    // for upgrade menu;
    public const int NOS = 0;
    public const int Turbo = 1;
    public const int Exhaust = 2;
    public const int Brake = 3;
    public const int Engine = 4;
    public const int Gear = 5;
    public const int Steering = 6;
    public const int Weight = 7;
    public const int Tire = 8;
    public const int Fuel = 9;
    /// <summary>
    /// Engine-sound source, started by ShotEngineSound and stopped by NextCar.
    /// </summary>
    public AudioSource audio;

    /// <summary>
    /// Stays -1 until Start reads the stored index, so cars[selectedCarId] is only valid after
    /// Start.
    /// </summary>
    public int selectedCarId = -1;

    /// <summary>
    /// Upgrade type being previewed, polled by UpInfoController. It starts at -1, the same value
    /// UpInfoController passes for current stats.
    /// </summary>
    public int UpView = -1;

    /// <summary>
    /// Awake runs before Start, so the singleton and the first-run prefs exist before
    /// InitSelectedCar reads "selectedCar".
    /// </summary>
    private void Awake() {
        Application.targetFrameRate = 30;
        MakeSingleton();
        GameFirstTimeInit();
    }

    private void Start() {
        InitSelectedCar();
    }

    /// <summary>
    /// Copies the owned car's stored finish and plate text into the UI controls. For an unowned car
    /// it returns early and the controls keep their previous values.
    /// </summary>
    public void InitValues() {
        if (!selectedCar.hasCar) {
            return;
        }
        bodyMetalic.value = selectedCar.bodyMetalic;
        bodySmooth.value = selectedCar.bodySmooth;
        lableSmooth.value = selectedCar.lableSmooth;
        lableMetalic.value = selectedCar.lableMetalic;
        rimsSmooth.value = selectedCar.rimSmooth;
        rimsMetalic.value = selectedCar.rimMetalic;
        windowMetalic.value = selectedCar.windowMetalic;
        HeightSlider.value = selectedCar.Height;
        plateField.text = selectedCar.plateText;
        selectedCar = new Car(selectedCarId);
    }

    void MakeSingleton() {
        instance = this;
    }

    /// <summary>
    /// Shows the car stored under "selectedCar", or index 0 when the key is unset.
    /// </summary>
    void InitSelectedCar() {
        selectedCarId = ObscuredPrefs.GetInt("selectedCar", 0);
        ShowCar(selectedCarId);
    }

    void LoadCar(int nameId) {
    }

    /// <summary>
    /// Runs only while "gameInited" is absent. Setting that key grants the starting PlayerAssets
    /// balances once, and later launches skip them.
    /// </summary>
    void GameFirstTimeInit() {
        if(!ObscuredPrefs.HasKey("gameInited")) {
            ObscuredPrefs.SetInt("gameInited", 0);
            ObscuredPrefs.SetInt("selectedCar", 0);
            PlayerAssets.Add("geo", 10);
            PlayerAssets.Add("Monday", 32000);
            PlayerAssets.Add("key", 1);
        }
    }

    #region Extra Method
    /// <summary>
    /// The overloads that take a colour store the string from the UI and also pick up the current
    /// slider values. The parameterless overloads reapply the stored colour with the latest slider
    /// values.
    /// </summary>
    public void SetBodyColor(string color) {
        selectedCar.bodyColor = color;
        selectedCar.bodyMetalic = bodyMetalic.value;
        selectedCar.bodySmooth = bodySmooth.value;
        carView.extra.SetBody(selectedCar.bodyColor, selectedCar.bodyMetalic, selectedCar.bodySmooth);
    }

    public void SetBodyColor() {
        selectedCar.bodyMetalic = bodyMetalic.value;
        selectedCar.bodySmooth = bodySmooth.value;
        carView.extra.SetBody(selectedCar.bodyColor, selectedCar.bodyMetalic, selectedCar.bodySmooth);
    }

    public void SetWindowColor(string color) {
        selectedCar.windowColor = color;
        selectedCar.windowMetalic = windowMetalic.value;
        carView.extra.SetWindow(selectedCar.windowColor, selectedCar.windowMetalic);
    }

    public void SetWindowColor() {
        selectedCar.windowMetalic = windowMetalic.value;
        carView.extra.SetWindow(selectedCar.windowColor, selectedCar.windowMetalic);
    }

    public void SetLableColor(string color) {
        selectedCar.lableColor = color;
        selectedCar.lableMetalic = lableMetalic.value;
        selectedCar.lableSmooth = lableSmooth.value;

        carView.extra.SetLableColor(selectedCar.lableColor, selectedCar.lableMetalic, selectedCar.lableSmooth);
    }

    public void SetLableColor() {
        selectedCar.lableMetalic = lableMetalic.value;
        selectedCar.lableSmooth = lableSmooth.value;
        carView.extra.SetLableColor(selectedCar.lableColor, selectedCar.lableMetalic, selectedCar.lableSmooth);
    }

    /// <summary>
    /// Stores the label index on the record and applies the matching texture to the view.
    /// </summary>
    public void SetLableTexture(int id) {
        selectedCar.lableId = id;
        carView.extra.SetLableTexture(id);
    }
    /// <summary>
    /// Both plate handlers copy the field text into the record and redraw the plate, so the model
    /// updates while typing and again when editing ends.
    /// </summary>
    public void OnPlateTextChanged() {
        selectedCar.plateText = plateField.text;
        carView.extra.SetPlateText(selectedCar.plateText);
        
    }

    public void OnPlateTextSetEnd() {
        selectedCar.plateText = plateField.text;
        carView.extra.SetPlateText(selectedCar.plateText);
    }

    public void OpenPlateField() {
        plateField.ActivateInputField();
    }

    /// <summary>
    /// Changes the view only; the colour is not written to selectedCar.
    /// </summary>
    public void SetPlateColor(string color) {
        carView.extra.SetPlateTextColor(color);
    }
    /// <summary>
    /// Switching the rim model keeps the stored rim colour and finish, and the sliders are not
    /// read.
    /// </summary>
    public void SetRims(int id) {
        selectedCar.rimId = id;
        carView.extra.SetRimsColor(selectedCar.rimId, selectedCar.rimColor, selectedCar.rimMetalic, selectedCar.rimSmooth);
    }

    public void SetRims() {
        selectedCar.rimMetalic = rimsMetalic.value;
        selectedCar.rimSmooth = rimsSmooth.value;
        carView.extra.SetRimsColor(selectedCar.rimId, selectedCar.rimColor, selectedCar.rimMetalic, selectedCar.rimSmooth);
    }

    public void SetRimsColor(string color) {
        selectedCar.rimMetalic = rimsMetalic.value;
        selectedCar.rimSmooth = rimsSmooth.value;
        selectedCar.rimColor = color;
        carView.extra.SetRimsColor(selectedCar.rimId, selectedCar.rimColor, selectedCar.rimMetalic, selectedCar.rimSmooth);
    }
    /// <summary>
    /// Spoiler, hood and roof reuse the body's metallic and smoothness values instead of having
    /// sliders of their own.
    /// </summary>
    public void SetSpoiler(int id) {
        selectedCar.SpoilerId = id;
        carView.extra.SetSpoiler(selectedCar.SpoilerId, selectedCar.SpoilerColor, selectedCar.bodyMetalic, selectedCar.bodySmooth);
    }

    public void SetSpoilerColor(string color) {
        selectedCar.SpoilerColor = color;
        carView.extra.SetSpoiler(selectedCar.SpoilerId, selectedCar.SpoilerColor, selectedCar.bodyMetalic, selectedCar.bodySmooth);
    }
    public void SetHood(int id) {
        selectedCar.hoodId = id;
        carView.extra.SetHood(selectedCar.hoodId, selectedCar.hoodColor,selectedCar.bodyMetalic, selectedCar.bodySmooth);
    }
    public void SetHoodColor(string color) {
        selectedCar.hoodColor = color;
        carView.extra.SetHood(selectedCar.hoodId, selectedCar.hoodColor, selectedCar.bodyMetalic, selectedCar.bodySmooth);
    }
    public void SetRoof(int id) {
        selectedCar.roofId = id;
        carView.extra.SetRoof(selectedCar.roofId, selectedCar.roofColor, selectedCar.bodyMetalic, selectedCar.bodySmooth);
    }
    public void SetRoofColor(string color) {
        selectedCar.roofColor = color;
        carView.extra.SetRoof(selectedCar.roofId, selectedCar.roofColor, selectedCar.bodyMetalic, selectedCar.bodySmooth);
    }

    public void SetHeight() {
        selectedCar.Height = HeightSlider.value;
        carView.extra.SetHeight(selectedCar.Height);
    }
    /// <summary>
    /// Restarts the horn with the chosen clip from GeneralData. id must be a valid index into its
    /// beeps array.
    /// </summary>
    public void SetBeep(int id) {
        selectedCar.beepSound = id;
        beep.Stop();
        beep.clip = GeneralData.Instance.beeps[id];
        beep.Play();
    }
    #endregion
    #region Control Display

    /// <summary>
    /// Steps the index by i and wraps it once. With 5 cars, 4 + 1 = 5 becomes 0, and 0 − 1 = −1
    /// becomes 4. It then shows that car and returns to the main menu. It stops the engine sound so
    /// ShotEngineSound can play the new car's clip.
    /// </summary>
    public void NextCar(int i) {
        selectedCarId += i;
        if (selectedCarId < 0) {
            selectedCarId += cars.Length;
        }

        if (selectedCarId > cars.Length - 1) {
            selectedCarId -= cars.Length;
        }
        ShowCar(selectedCarId);
        MenuController.instance.OpenMenu(MenuController.Main_Menu);
        audio.Stop();
    }

    /// <summary>
    /// Order matters: selectedCar and carView must be set before InitValues reads them. An owned
    /// car gets its stored look applied and becomes the saved selection, stored both as an index
    /// and as its CarBasicInfo nameId. An unowned car is shown without saving. Every car object is
    /// then hidden and only cars[id] is activated.
    /// </summary>
    public void ShowCar(int id) {
        Car car = new Car(id);
        selectedCar = car;
        carView = cars[id].GetComponent<CarViewController>();
        InitValues();
        if (car.hasCar) {
            carView.extra.ShowCar(selectedCar);
            ObscuredPrefs.SetInt("selectedCar", selectedCarId);
            ObscuredPrefs.SetString("selectedCarID", cars[selectedCarId].GetComponent<CarBasicInfo>().nameId);
        }
        for (int i = 0; i < cars.Length; i++) {
            cars[i].SetActive(false);
        }
        cars[id].SetActive(true);
    }

    /// <summary>
    /// All three balances are checked before anything is taken. A shortfall in any one leaves every
    /// balance unchanged and opens dialog 0. A car that is already owned returns at once.
    /// </summary>
    public void BuySelectedCar() {
        CarBasicInfo cbi = cars[selectedCarId].GetComponent<CarBasicInfo>();
        bool enoughtmoney = UpdateCarView.CheckValue("exhastflameColor", cbi.cashCost) &&
                                    UpdateCarView.CheckValue("chargeView", cbi.keyCost) &&
                                    UpdateCarView.CheckValue("lightUnderCar", cbi.geoCost);
        if (selectedCar.hasCar) {
            return;
            //car already has
        } else {
            if (!enoughtmoney) {
                MiniDialogsController.instance.Open(0);
                Debug.Log("not enought money");
            } else {
                UpdateCarView.ChangeDown("exhastflameColor", cbi.cashCost);
                UpdateCarView.ChangeDown("chargeView", cbi.keyCost);
                UpdateCarView.ChangeDown("lightUnderCar", cbi.geoCost);
                selectedCar.hasCar = true;
                // The new record's look is taken from the model's current materials, so the car
                // keeps the appearance it had in the showroom.
                Material body = carView.extra.body.GetComponent<MeshRenderer>().material;
                Material rims = carView.extra.RimsRenderer[0].GetComponent<MeshRenderer>().material;
                Material window = carView.extra.window.GetComponent<MeshRenderer>().material;

                // Each colour becomes "#RRGGBBAA" in hex. For example, an opaque pure red
                // (1,0,0,1) becomes Color32 (255,0,0,255) and then "#FF0000FF".
                selectedCar.bodyColor = "#" + ((Color32) body.GetColor("_Color")).r.ToString("X2")
                                            + ((Color32) body.GetColor("_Color")).g.ToString("X2")
                                            + ((Color32) body.GetColor("_Color")).b.ToString("X2")
                                            + ((Color32) body.GetColor("_Color")).a.ToString("X2");

                selectedCar.lableColor = "#" + ((Color32) body.GetColor("_Color2")).r.ToString("X2")
                                            + ((Color32) body.GetColor("_Color2")).g.ToString("X2")
                                            + ((Color32) body.GetColor("_Color2")).b.ToString("X2")
                                            + ((Color32) body.GetColor("_Color2")).a.ToString("X2");

                selectedCar.rimColor = "#" + ((Color32) rims.GetColor("_Color")).r.ToString("X2")
                                            + ((Color32) rims.GetColor("_Color")).g.ToString("X2")
                                            + ((Color32) rims.GetColor("_Color")).b.ToString("X2")
                                            + ((Color32) rims.GetColor("_Color")).a.ToString("X2");

                // The label index comes from the secondary texture's name, so that name must be an
                // integer string or int.Parse throws.
                selectedCar.lableId = int.Parse(body.GetTexture("_SecondaryTex").name);
                selectedCar.bodySmooth = body.GetFloat("_Glossiness");
                selectedCar.bodyMetalic = body.GetFloat("_Metallic");
                selectedCar.windowMetalic = window.GetFloat("_Metallic");
                // Roof, hood and spoiler start in the body colour.
                selectedCar.roofColor = selectedCar.bodyColor;
                selectedCar.hoodColor = selectedCar.bodyColor;
                selectedCar.SpoilerColor = selectedCar.bodyColor;
                selectedCar.Save();
                // Showing the car again takes the owned branch of ShowCar, which stores the
                // selection and draws the saved look.
                ShowCar(selectedCarId);
                MenuController.instance.OpenMenu(MenuController.Main_Menu);
            }
        }
    }

    /// <summary>
    /// Charges cost to the "lightUnderCar" balance and saves the current edits. If the balance is
    /// too low, dialog 0 opens and nothing is saved. SaveCash does the same against
    /// "exhastflameColor".
    /// </summary>
    public void SaveGeometry(float cost) {
        if (!UpdateCarView.CheckValue("lightUnderCar", cost)) {
            MiniDialogsController.instance.Open(0);
            return;
        }
        UpdateCarView.ChangeDown("lightUnderCar", cost);
        selectedCar.Save();
        MenuController.instance.BackToSportiongMenu();
    }

    public void SaveCash(float cost) {
        if (!UpdateCarView.CheckValue("exhastflameColor", cost)) {
            MiniDialogsController.instance.Open(0);
            return;
        }
        UpdateCarView.ChangeDown("exhastflameColor", cost);
        selectedCar.Save();
        MenuController.instance.BackToSportiongMenu();
    }

    /// <summary>
    /// Passes saving to the ads manager; no balance changes and no save happen here.
    /// </summary>
    public void SaveAds(){
        AdsManager.instance.ShowRewardToSaveCar();
    }

    /// <summary>
    /// Reads the current level of the chosen part and prices the next step. It then charges two
    /// balances: a part-specific one by priceKey and "exhastflameColor" by 250 times that amount. A
    /// type outside 0–9 leaves enough false, so it only opens dialog 0.
    /// </summary>
    public void Upgrade(int type) {
        Debug.Log("up " + type);
        int carClass = cars[selectedCarId].GetComponent<CarBasicInfo>().class_id;
        int level = 0;
        switch (type) {
            case NOS:
                level = selectedCar.nOSLevel;
                break;
            case Turbo:
                level = selectedCar.turboLevel;
                break;
            case Exhaust:
                level = selectedCar.exhaustLevel;
                break;
            case Brake:
                level = selectedCar.brakeLevel;
                break;
            case Engine:
                level = selectedCar.engineLevel;
                break;
            case Gear:
                level = selectedCar.gearLevel;
                break;
            case Steering:
                level = selectedCar.steeringLevel;
                break;
            case Weight:
                level = selectedCar.weightLevel;
                break;
            case Tire:
                level = selectedCar.wheelsLevel;
                break;
            case Fuel:
                level = selectedCar.fuelLevel;
                break;
        }
        // The price rises with both level and car class. For level 2 in class 1 the step is 7, and
        // if PowerManager.Need(7) returned 3 the cash price would be 750.
        int powerUpgrade = level+carClass+4;
        float priceKey = PowerManager.Need(powerUpgrade);
        float priceCash = priceKey * 250;
        bool enough = false;
        // Each upgrade type is paid from its own balance key, and this mapping must match the
        // deduction switch below.
        switch (type) {
            case NOS:
                enough = UpdateCarView.CheckValue("hood", priceKey);
                break;
            case Turbo:
                enough = UpdateCarView.CheckValue("rim", priceKey);
                break;
            case Exhaust:
                enough = UpdateCarView.CheckValue("glass", priceKey);
                break;
            case Brake:
                enough = UpdateCarView.CheckValue("tire", priceKey);
                break;
            case Engine:
                enough = UpdateCarView.CheckValue("spoiler", priceKey);
                break;
            case Gear:
                enough = UpdateCarView.CheckValue("engine", priceKey);
                break;
            case Steering:
                enough = UpdateCarView.CheckValue("dashboard", priceKey);
                break;
            case Weight:
                enough = UpdateCarView.CheckValue("plate", priceKey);
                break;
            case Tire:
                enough = UpdateCarView.CheckValue("color", priceKey);
                break;
            case Fuel:
                enough = UpdateCarView.CheckValue("lable", priceKey);
                break;
        }
        // Both balances are checked before either is reduced, so a failed check leaves all
        // balances and levels unchanged.
        if (enough && UpdateCarView.CheckValue("exhastflameColor", priceCash)) {
            UpdateCarView.ChangeDown("exhastflameColor", priceCash);
            switch (type) {
                case NOS:
                    UpdateCarView.ChangeDown("hood", priceKey);
                    selectedCar.nOSLevel++;
                    break;
                case Turbo:
                    UpdateCarView.ChangeDown("rim", priceKey);
                    selectedCar.turboLevel++;
                    break;
                case Exhaust:
                    UpdateCarView.ChangeDown("glass", priceKey);
                    selectedCar.exhaustLevel++;
                    break;
                case Brake:
                    UpdateCarView.ChangeDown("tire", priceKey);
                    selectedCar.brakeLevel++;
                    break;
                case Engine:
                    UpdateCarView.ChangeDown("spoiler", priceKey);
                    selectedCar.engineLevel++;
                    break;
                case Gear:
                    UpdateCarView.ChangeDown("engine", priceKey);
                    selectedCar.gearLevel++;
                    break;
                case Steering:
                    UpdateCarView.ChangeDown("dashboard", priceKey);
                    selectedCar.steeringLevel++;
                    break;
                case Weight:
                    UpdateCarView.ChangeDown("plate", priceKey);
                    selectedCar.weightLevel++;
                    break;
                case Tire:
                    UpdateCarView.ChangeDown("color", priceKey);
                    selectedCar.wheelsLevel++;
                    break;
                case Fuel:
                    UpdateCarView.ChangeDown("lable", priceKey);
                    selectedCar.fuelLevel++;
                    break;
            }
            // Saves, then reopens the upgrade menu so it shows the new level.
            selectedCar.Save();
            MenuController.instance.OpenMenu(MenuController.Upgrade_Menu);
        } else {
            MiniDialogsController.instance.Open(0);
            return;
        }
    }

    /// <summary>
    /// Only records the type; UpInfoController picks up the change on its next Update.
    /// </summary>
    public void ViewUpInfo(int type) {
        UpView = type;
    }
    #endregion

    /// <summary>
    /// Does nothing while a sound is playing, so repeated taps don't restart the clip. The clip
    /// comes from the selected car's CarBasicInfo.
    /// </summary>
    public void ShotEngineSound() {
        if (audio.isPlaying) {
            return;
        }
        audio.clip = cars[selectedCarId].GetComponent<CarBasicInfo>().soundEngine;
        audio.Play();
    }
}
