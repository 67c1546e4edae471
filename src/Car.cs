/*
 * Holds one car's ownership flag, paint, parts, upgrade levels, height and horn choice, and saves
 * or loads them through ObscuredPrefs under keys made of a field tag plus the car's nameId. The
 * index constructor looks up nameId in the garage and then calls Load, so a new Car shows either
 * the stored values or the field defaults. Save and Load must use the same key strings for each
 * field, or saved values come back as defaults.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Car
{

    /// <summary>
    /// Suffix on every prefs key, so each car model has its own set of entries.
    /// </summary>
    public string nameId;

    /// <summary>
    /// Set by Load from whether the "ownCar" key exists; Save writes nothing while it is false.
    /// </summary>
    public bool hasCar;
    public int lableId;
    /// <summary>
    /// Colors are stored as hex strings with an alpha pair, for example "#000000FF" for opaque
    /// black.
    /// </summary>
    public string bodyColor = "#FFFFFFFF";
    public float bodyMetalic = 0.5f, bodySmooth =1;
    public string lableColor = "#FFFFFFFF";
    public float lableMetalic = 0.5f, lableSmooth = 1;
    public ObscuredString plateText = " ماشین اسپرت ";
    public string windowColor = "#000000FF";
    public float windowMetalic = 0.07f;    
    public int rimId = 7;
    public string rimColor = "#FFFFFFFF";
    public float rimMetalic = 0.7f, rimSmooth = 1;
    public int hoodId =0, roofId =0, SpoilerId=0;
    public string hoodColor = "#000000FF";
    public string roofColor = "#000000FF";
    public string SpoilerColor = "#000000FF";

    /// <summary>
    /// Upgrade levels use ObscuredInt so their values are masked in memory; they convert to int
    /// when passed to SetInt.
    /// </summary>
    public ObscuredInt wheelsLevel = 0;
    public ObscuredInt exhaustLevel = 0;    
    public ObscuredInt engineLevel = 0;
    public ObscuredInt fuelLevel = 0;
    public ObscuredInt steeringLevel = 0;
    public ObscuredInt weightLevel = 0;
    public ObscuredInt nOSLevel = 0;
    public ObscuredInt gearLevel = 0;
    public ObscuredInt brakeLevel = 0,turboLevel=0;
    public float Height =1;
    public int beepSound = 0;
    /// <summary>
    /// Leaves nameId null and hasCar false, so Save on such an instance returns at once.
    /// </summary>
    public Car()
    { }

    public Car(int id)
    {
        // Needs GarageController.instance set and id inside its cars range; the prefab's
        // CarBasicInfo gives the key suffix.
        nameId = GarageController.instance.cars[id].GetComponent<CarBasicInfo>().nameId;
        // Load fills this instance's fields, but only because the nameId field was assigned on the
        // line above; Load itself does not store its argument.
        Load(nameId);
    }

    public void Save()
    {
        // Cars not owned are never written, so a player cannot gain an "ownCar" key just by
        // customizing.
        if (!hasCar) { return; }        
        // Only the key's existence matters to Load; the value 1 is never read back.
        ObscuredPrefs.SetInt("ownCar" + nameId, 1);
        ObscuredPrefs.SetString("bodyColor" + nameId, bodyColor);
        ObscuredPrefs.SetFloat("bodyMetalic" + nameId, bodyMetalic);
        ObscuredPrefs.SetFloat("bodySmooth" + nameId, bodySmooth);        
        ObscuredPrefs.SetInt("lableId" + nameId, lableId);
        ObscuredPrefs.SetString("lableColor" + nameId, lableColor);
        ObscuredPrefs.SetFloat("lableMetalic" + nameId, lableMetalic);
        ObscuredPrefs.SetFloat("lableSmooth" + nameId, lableSmooth);
        ObscuredPrefs.SetString("plateText" + nameId, plateText);
        ObscuredPrefs.SetString("windowColor" + nameId, windowColor);
        ObscuredPrefs.SetFloat("windowMetalic" + nameId, windowMetalic);
        ObscuredPrefs.SetInt("rimId" + nameId, rimId);
        ObscuredPrefs.SetString("rimColor" + nameId, rimColor);
        ObscuredPrefs.SetFloat("rimMetalic" + nameId, rimMetalic);
        ObscuredPrefs.SetFloat("rimSmooth" + nameId, rimSmooth);
        ObscuredPrefs.SetInt("hoodId" + nameId, hoodId);
        ObscuredPrefs.SetInt("roofId" + nameId, roofId);
        ObscuredPrefs.SetInt("SpoilerId" + nameId, SpoilerId);
        ObscuredPrefs.SetString("hoodColor" + nameId, hoodColor);
        ObscuredPrefs.SetString("roofColor" + nameId, roofColor);
        ObscuredPrefs.SetString("SpoilerColor" + nameId, SpoilerColor);
        ObscuredPrefs.SetInt("wheelsLevel" + nameId, wheelsLevel);
        ObscuredPrefs.SetInt("exhaustLevel" + nameId, exhaustLevel);
        // The key reads "turbosLevel" while the field is turboLevel; Load uses the same key, so
        // the pair stays matched.
        ObscuredPrefs.SetInt("turbosLevel" + nameId, turboLevel);
        ObscuredPrefs.SetInt("engineLevel" + nameId, engineLevel);
        ObscuredPrefs.SetInt("fuelLevel" + nameId, fuelLevel);
        ObscuredPrefs.SetInt("steeringLevel" + nameId, steeringLevel);
        ObscuredPrefs.SetInt("weightLevel" + nameId, weightLevel);
        ObscuredPrefs.SetInt("nOSLevel" + nameId, nOSLevel);
        ObscuredPrefs.SetInt("gearLevel" + nameId, gearLevel);
        ObscuredPrefs.SetInt("brakeLevel" + nameId, brakeLevel);
        ObscuredPrefs.SetFloat("Height" + nameId, Height);
        ObscuredPrefs.SetInt("BeepSound" + nameId, beepSound);
        Debug.Log("car saved!");
    }
    /// <summary>
    /// The parameter hides the nameId field, so keys are built from the argument even when it
    /// differs from this car's field.
    /// </summary>
    public void Load(string nameId)
    {
        // With no ownership key, every field keeps its current value, usually the initializer
        // defaults.
        hasCar = ObscuredPrefs.HasKey("ownCar" + nameId);
        if (hasCar)
        {
            // Each getter falls back to the field's current value, so a key missing from older
            // saves keeps the default, such as rimId 7.
            bodyColor = ObscuredPrefs.GetString("bodyColor" + nameId, bodyColor);
            bodyMetalic = ObscuredPrefs.GetFloat("bodyMetalic" + nameId, bodyMetalic);
            bodySmooth = ObscuredPrefs.GetFloat("bodySmooth" + nameId, bodySmooth);            
            lableId = ObscuredPrefs.GetInt("lableId" + nameId, lableId);
            lableColor = ObscuredPrefs.GetString("lableColor" + nameId, lableColor);
            lableMetalic = ObscuredPrefs.GetFloat("lableMetalic" + nameId, lableMetalic);
            lableSmooth = ObscuredPrefs.GetFloat("lableSmooth" + nameId, lableSmooth);
            plateText = ObscuredPrefs.GetString("plateText" + nameId, plateText);
            windowColor = ObscuredPrefs.GetString("windowColor" + nameId, windowColor);
            windowMetalic = ObscuredPrefs.GetFloat("windowMetalic" + nameId, windowMetalic);
            rimId = ObscuredPrefs.GetInt("rimId" + nameId, rimId);
            rimColor = ObscuredPrefs.GetString("rimColor" + nameId, rimColor);
            rimMetalic = ObscuredPrefs.GetFloat("rimMetalic" + nameId, rimMetalic);
            rimSmooth = ObscuredPrefs.GetFloat("rimSmooth" + nameId, rimSmooth);
            hoodId = ObscuredPrefs.GetInt("hoodId" + nameId, hoodId);
            hoodColor = ObscuredPrefs.GetString("hoodColor" + nameId, hoodColor);
            roofId = ObscuredPrefs.GetInt("roofId" + nameId, roofId);
            roofColor = ObscuredPrefs.GetString("roofColor" + nameId, roofColor);
            SpoilerId = ObscuredPrefs.GetInt("SpoilerId" + nameId, SpoilerId);
            SpoilerColor = ObscuredPrefs.GetString("SpoilerColor" + nameId, SpoilerColor);

            wheelsLevel = ObscuredPrefs.GetInt("wheelsLevel" + nameId, wheelsLevel);
            exhaustLevel = ObscuredPrefs.GetInt("exhaustLevel" + nameId, exhaustLevel);
            turboLevel = ObscuredPrefs.GetInt("turbosLevel" + nameId, turboLevel);
            engineLevel = ObscuredPrefs.GetInt("engineLevel" + nameId, engineLevel);
            fuelLevel = ObscuredPrefs.GetInt("fuelLevel" + nameId, fuelLevel);
            steeringLevel = ObscuredPrefs.GetInt("steeringLevel" + nameId, steeringLevel);
            weightLevel = ObscuredPrefs.GetInt("weightLevel" + nameId, weightLevel);
            nOSLevel = ObscuredPrefs.GetInt("nOSLevel" + nameId, nOSLevel);
            gearLevel = ObscuredPrefs.GetInt("gearLevel" + nameId, gearLevel);
            brakeLevel = ObscuredPrefs.GetInt("brakeLevel" + nameId, brakeLevel);
            // Height defaults to 1 when no stored value exists.
            Height = ObscuredPrefs.GetFloat("Height" + nameId, Height);
            beepSound = ObscuredPrefs.GetInt("BeepSound" + nameId, beepSound);            
        }      
    }
}
