/*
 * Tests for the garage flow, run against the live game through the shared Game base: the
 * first-launch grant, moving between cars, buying, paint and body parts, paying to keep a look,
 * part upgrades and garage sounds. Each test drives the GarageController (Garage) and then reads
 * PlayerAssets balances and ObscuredPrefs keys, which are suffixed with the car's name id (such as
 * "car0"). RulesTests checks PowerManager's cost table and power sums, and Car's save and load, on
 * objects it builds itself.
 */
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests : Game
{
    [Fact]
    public void FirstLaunchGrantsOnceAndShowsCarZero()
    {
        // A fresh start grants 32000 cash, 10 gems and 1 key. Loading Menu again and waiting 1 s
        // leaves the cash at 32000, so the grant is not paid a second time.
        Assert.Equal(32000, PlayerAssets.GetValue(PlayerAssets.Monday));
        Assert.Equal(10, PlayerAssets.GetValue(PlayerAssets.GEM));
        Assert.Equal(1, PlayerAssets.GetValue(PlayerAssets.KEY));
        Assert.Equal(0, Garage.selectedCarId);
        Assert.True(Active("Car0"));
        Assert.False(Active("Car1"));
        UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");
        Run(1);
        Assert.Equal(32000, PlayerAssets.GetValue(PlayerAssets.Monday));
        NoErrors();
    }

    [Fact]
    public void NextCarWrapsShowsOnlyThatCarAndStoresOnlyAnOwnedOne()
    {
        Buy();
        Garage.SetBodyColor("#00FF00FF");
        Garage.SaveCash(0);
        // Stepping back from car 0 wraps to car 2, so there are three cars. Only the shown car's
        // object is active.
        Garage.NextCar(-1);
        Assert.Equal(2, Garage.selectedCarId);
        Assert.Equal(new[] { false, false, true }, new[] { "Car0", "Car1", "Car2" }.Select(Active));
        // Car 2 is not owned, so the stored selection stays car 0.
        Assert.Equal(0, ObscuredPrefs.GetInt("selectedCar", -1));
        Assert.Equal("car0", ObscuredPrefs.GetString("selectedCarID"));
        Garage.NextCar(1);
        Assert.Equal(0, Garage.selectedCarId);
        // The green paint was kept by SaveCash(0), a free save, so it is back when the garage
        // returns to car 0.
        Assert.Equal("#00FF00FF", Hex(BodyMaterial("Car0").GetColor("_Color")));
        NoErrors();
    }

    [Fact]
    public void BuyingChargesAllCostsSavesTheModelsLookOrChargesNothing()
    {
        Garage.NextCar(1);
        Buy();
        // Car 1 costs 30000 cash and one key (32000 to 2000, 1 to 0). Its stock look of red body
        // and roof and label 1 is saved with the purchase.
        Assert.Equal(1, Owned("car1"));
        Assert.Equal(2000, PlayerAssets.GetValue(PlayerAssets.Monday));
        Assert.Equal(0, PlayerAssets.GetValue(PlayerAssets.KEY));
        Assert.Equal("#CC1A1AFF", ObscuredPrefs.GetString("bodyColorcar1"));
        Assert.Equal("#CC1A1AFF", ObscuredPrefs.GetString("roofColorcar1"));
        Assert.Equal(1, ObscuredPrefs.GetInt("lableIdcar1"));
        Assert.Equal("car1", ObscuredPrefs.GetString("selectedCarID"));
        // Buying a car that is already owned charges nothing.
        Buy();
        Assert.Equal(2000, PlayerAssets.GetValue(PlayerAssets.Monday));

        PlayerAssets.Add(PlayerAssets.Monday, 100000);
        PlayerAssets.Add(PlayerAssets.KEY, 5);
        Garage.NextCar(1);
        Buy();
        // Even 102000 cash and 5 keys are not enough for car 2. The dialog opens and neither
        // balance changes.
        Assert.True(Active("Not Enough Money Dialog"));
        Assert.Equal(0, Owned("car2"));
        Assert.Equal(102000, PlayerAssets.GetValue(PlayerAssets.Monday));
        Assert.Equal(5, PlayerAssets.GetValue(PlayerAssets.KEY));
        NoErrors();
    }

    [Fact]
    public void EachCustomisationShowsOnTheCar()
    {
        Buy();
        ExtraController extra = Find("Car0").GetComponentInChildren<ExtraController>();
        Material body = BodyMaterial("Car0");
        Garage.SetBodyColor("#00FF00FF");
        Garage.SetLableColor("#0000FFFF");
        Garage.SetLableTexture(3);
        Garage.SetWindowColor("#112233FF");
        Garage.SetRims(2);
        Garage.SetRimsColor("#FFFF00FF");
        Garage.SetSpoiler(1);
        Garage.SetSpoilerColor("#FF00FFFF");
        Garage.SetHood(2);
        Garage.SetHoodColor("#00FFFFFF");
        Garage.SetRoof(0);
        Garage.SetRoofColor("#123456FF");
        Garage.OpenPlateField();
        Find<InputField>("Plate Field").text = "12 ABC";
        Garage.SetPlateColor("#FF0000FF");
        Find<Slider>("Height").value = 1;
        Assert.Equal("#00FF00FF", Hex(body.GetColor("_Color")));
        Assert.Equal("#0000FFFF", Hex(body.GetColor("_Color2")));
        Assert.Same(GeneralData.Instance.lables[3], body.GetTexture("_SecondaryTex"));
        // The window colour is expected to come back with zero alpha, although the hex given has
        // full alpha.
        Assert.Equal("#11223300", Hex(extra.window.GetComponent<Renderer>().material.GetColor("_Color")));
        Assert.All(extra.RimsRenderer, w => Assert.Same(extra.Rims[2], w.GetComponent<MeshFilter>().mesh));
        Assert.All(extra.RimsRenderer, w => Assert.Equal("#FFFF00FF", Hex(w.GetComponent<Renderer>().material.GetColor("_Color"))));
        // Spoiler, hood and roof indices count from 1, with 0 meaning none: SetSpoiler(1) shows
        // spoilers[0], SetHood(2) shows Hoods[1] and SetRoof(0) hides both roofs. Rims and label
        // textures index from 0.
        Assert.Equal(new[] { true, false }, extra.spoilers.Select(s => s.activeSelf));
        Assert.Equal("#FF00FFFF", Hex(extra.spoilers[0].GetComponent<Renderer>().material.GetColor("_Color")));
        Assert.Equal(new[] { false, true }, extra.Hoods.Select(s => s.activeSelf));
        Assert.Equal("#00FFFFFF", Hex(extra.Hoods[1].GetComponent<Renderer>().material.GetColor("_Color")));
        Assert.Equal(new[] { false, false }, extra.Roofs.Select(s => s.activeSelf));
        // OpenPlateField focuses the field, and text typed there is copied onto every plate.
        Assert.True(Find<InputField>("Plate Field").isFocused);
        Assert.All(extra.Plates, p => Assert.Equal("12 ABC", p.text));
        Assert.All(extra.Plates, p => Assert.Equal("#FF0000FF", Hex(p.color)));
        Assert.Equal(0.36f, extra.main.transform.localPosition.y, 4);
        NoErrors();
    }

    [Fact]
    public void AnUnparsableColourLeavesTheCarAsItWas()
    {
        Buy();
        Garage.SetBodyColor("green");
        // "green" is not a hex colour, so the body keeps its stock colour, the same one saved for
        // a new car.
        Assert.Equal("#CC1A1AFF", Hex(BodyMaterial("Car0").GetColor("_Color")));
    }

    [Fact]
    public void KeepingTheLookPaysGeoCashOrAnAdAndSaves()
    {
        Buy();
        Garage.SetBodyColor("#00FF00FF");
        // Keeping the look through SaveGeometry(4) spends 4 gems (10 to 6) and saves the colour.
        // After 1.5 s the Sporting Menu is shown.
        Garage.SaveGeometry(4);
        Run(1.5f);
        Assert.Equal(6, PlayerAssets.GetValue(PlayerAssets.GEM));
        Assert.Equal("#00FF00FF", ObscuredPrefs.GetString("bodyColorcar0"));
        Assert.True(Active("Sporting Menu"));
        Garage.SetBodyColor("#0000FFFF");
        // After buying car 0 there is 12000 cash (SaveCash(1000) later leaves 11000). A cost of
        // 50000 is refused and the stored colour stays green.
        Garage.SaveCash(50000);
        Garage.SaveAds();
        Assert.True(Active("Not Enough Money Dialog"));
        Assert.Equal("#00FF00FF", ObscuredPrefs.GetString("bodyColorcar0"));
        // An ad that is not watched saves nothing, so the test sets the next ad as watched before
        // SaveAds saves the blue colour.
        TapsellManager.instance.nextAdWatched = true;
        Garage.SaveAds();
        Assert.Equal("#0000FFFF", ObscuredPrefs.GetString("bodyColorcar0"));
        Garage.SetBodyColor("#FFFFFFFF");
        Garage.SaveCash(1000);
        Assert.Equal(11000, PlayerAssets.GetValue(PlayerAssets.Monday));
        Assert.Equal("#FFFFFFFF", ObscuredPrefs.GetString("bodyColorcar0"));
        NoErrors();
    }

    [Fact]
    public void UpgradePaysPartAndCashAndPreviewsTheGain()
    {
        Buy();
        Garage.ViewUpInfo(GarageController.Engine);
        MenuController.instance.OpenMenu(MenuController.Upgrade_Menu);
        Run(1.5f);
        // A base speed of 200 at level 0. The gain of 6.4 is the same step that calPower's Engine
        // preview adds in RulesTests (225.6 to 232). The first character of the text is dropped
        // before parsing.
        Assert.Equal("200", Find<Text>("Speed").text);
        Assert.Equal(6.4f, float.Parse(Find<Text>("Speed Up").text.Substring(1)), 3);
        // An engine level does not change control, so its preview text is empty.
        Assert.Equal("", Find<Text>("Controll Up").text);
        PlayerAssets.Add(PlayerAssets.Engine, 7);
        // Car 0's first engine level needs 7 parts, which is Need(4) in the table tested below,
        // plus 7 × 250 cash. The second call finds no parts left, so the level stays 1 and the
        // dialog opens.
        Garage.Upgrade(GarageController.Engine);
        Garage.Upgrade(GarageController.Engine);
        Assert.Equal(1, ObscuredPrefs.GetInt("engineLevelcar0"));
        Assert.Equal(0, PlayerAssets.GetValue(PlayerAssets.Engine));
        Assert.Equal(12000 - 7 * 250, PlayerAssets.GetValue(PlayerAssets.Monday));
        Assert.True(Active("Not Enough Money Dialog"));
        NoErrors();
    }

    /// <summary>
    /// Each row pairs an upgrade type with its part asset and the prefix of its level key. Turbo
    /// saves under "turbosLevel" and Tire under "wheelsLevel".
    /// </summary>
    [Theory]
    [InlineData(GarageController.NOS, PlayerAssets.NOS, "nOSLevel")]
    [InlineData(GarageController.Turbo, PlayerAssets.Turbo, "turbosLevel")]
    [InlineData(GarageController.Exhaust, PlayerAssets.Exhaust, "exhaustLevel")]
    [InlineData(GarageController.Brake, PlayerAssets.Brake, "brakeLevel")]
    [InlineData(GarageController.Engine, PlayerAssets.Engine, "engineLevel")]
    [InlineData(GarageController.Gear, PlayerAssets.Gear, "gearLevel")]
    [InlineData(GarageController.Steering, PlayerAssets.Steering, "steeringLevel")]
    [InlineData(GarageController.Weight, PlayerAssets.Weight, "weightLevel")]
    [InlineData(GarageController.Tire, PlayerAssets.Tire, "wheelsLevel")]
    [InlineData(GarageController.Fuel, PlayerAssets.Fuel, "fuelLevel")]
    public void EachUpgradeTypeSpendsItsOwnPart(int type, string part, string levelKey)
    {
        Garage.NextCar(1);
        Buy();
        PlayerAssets.Add(PlayerAssets.Monday, 10000);
        // Car 1's first level needs Need(1 + 4) = 11 parts. Cash is 2000 after the purchase plus
        // 10000, so 12000 less 11 × 250 is expected. Keys are not spent.
        PlayerAssets.Add(part, PowerManager.Need(1 + 4));
        float keys = PlayerAssets.Add(PlayerAssets.KEY, 1);
        Garage.Upgrade(type);
        Assert.Equal(1, ObscuredPrefs.GetInt(levelKey + "car1"));
        Assert.Equal(0, PlayerAssets.GetValue(part));
        Assert.Equal(keys, PlayerAssets.GetValue(PlayerAssets.KEY));
        Assert.Equal(12000 - 11 * 250, PlayerAssets.GetValue(PlayerAssets.Monday));
    }

    [Fact]
    public void GarageSoundsPlayTheEngineOnceTheHornAndTheClick()
    {
        AudioSource engine = Find<AudioSource>("Engine Sound");
        // The second call, 1 s after the first, does not restart the engine clip, so its play time
        // is past 0.9 s.
        Garage.ShotEngineSound();
        Run(1);
        Garage.ShotEngineSound();
        Assert.Same(Find<CarBasicInfo>("Car0").soundEngine, engine.clip);
        Assert.True(engine.isPlaying && engine.time > 0.9f);
        Garage.SetBeep(2);
        Assert.Same(GeneralData.Instance.beeps[2], Find<AudioSource>("Beep").clip);
        Assert.True(Find<AudioSource>("Beep").isPlaying);
        GarageSfxMaster.instance.ShotSfx(GarageSfxMaster.ButtonClick);
        // One button click records the master's whole clips list as one-shots on the GarageSfx
        // source.
        Assert.Equal(GarageSfxMaster.instance.clips, Find<AudioSource>("GarageSfx").oneShots);
        NoErrors();
    }
}

public class RulesTests : Game
{
    /// <summary>
    /// These tests pass false to the base constructor and make their own objects (MusicTests below
    /// call Launch themselves).
    /// </summary>
    public RulesTests() : base(false) { }

    [Fact]
    public void NeedClimbsByGrowingStepsUpToLevel25ThenCosts500()
    {
        // The steps between levels grow by one each time: 1, 1, 2, 3, 4, 5.
        Assert.Equal(new[] { 0, 1, 2, 4, 7, 11, 16 }, Enumerable.Range(0, 7).Select(PowerManager.Need));
        Assert.Equal(301, PowerManager.Need(25));
        // Any level past 25, and a negative level, costs a flat 500.
        Assert.Equal(500, PowerManager.Need(26));
        Assert.Equal(500, PowerManager.Need(-1));
    }

    [Fact]
    public void CalPowerAddsTheLevelsAndPreviewsOneMoreOfAPart()
    {
        CarBasicInfo info = new GameObject("car").AddComponent<CarBasicInfo>();
        info.basicSpeed = 200;
        info.basicAcceleration = 2000;
        info.basicCongroll = 40;
        info.basicNOS = 100;
        var car = new Car { engineLevel = 2, fuelLevel = 1, nOSLevel = 1, turboLevel = 1, brakeLevel = 1 };
        // Passing -1 sums only the current levels. Passing an upgrade type previews one more level
        // of it: Engine adds 6.4 to speed, Turbo adds 96 to NOS and Steering adds 3.2 to control.
        Assert.Equal(225.6f, PowerManager.calPower(PowerManager.Speed, info, car, -1), 3);
        Assert.Equal(2240, PowerManager.calPower(PowerManager.Acceleration, info, car, -1), 3);
        Assert.Equal(43.2f, PowerManager.calPower(PowerManager.Controll, info, car, -1), 3);
        Assert.Equal(592, PowerManager.calPower(PowerManager.NOS, info, car, -1), 3);
        Assert.Equal(232f, PowerManager.calPower(PowerManager.Speed, info, car, GarageController.Engine), 3);
        Assert.Equal(688, PowerManager.calPower(PowerManager.NOS, info, car, GarageController.Turbo), 3);
        Assert.Equal(46.4f, PowerManager.calPower(PowerManager.Controll, info, car, GarageController.Steering), 3);
    }

    [Fact]
    public void CarSavesOnlyWhenOwnedAndLoadsItsTurboUnderTurbosLevel()
    {
        var car = new Car { nameId = "x", turboLevel = 3, bodyColor = "#010203FF" };
        // A car that is not owned writes no keys at all, not even its ownership flag.
        car.Save();
        Assert.False(ObscuredPrefs.HasKey("ownCarx"));
        Assert.False(ObscuredPrefs.HasKey("turbosLevelx"));
        car.hasCar = true;
        car.Save();
        Assert.Equal(3, ObscuredPrefs.GetInt("turbosLevelx"));
        var loaded = new Car();
        loaded.Load("x");
        Assert.True(loaded.hasCar);
        Assert.Equal(3, (int)loaded.turboLevel);
        Assert.Equal("#010203FF", loaded.bodyColor);
        // rimId is never set by this test, yet it loads as 7.
        Assert.Equal(7, loaded.rimId);
    }
}
