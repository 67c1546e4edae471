/*
 * Puts every test on a fresh game. The constructor resets the engine host onto a new temporary
 * prefs file and restores static settings that earlier tests may have changed, then by default
 * loads the first scene and runs 1.5 s. The helpers act through game singletons, advance simulated
 * time with Run and look objects up by name. All of this state is static, so the assembly
 * attribute stops tests from running in parallel.
 */
using System;
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as example/ does, on fresh prefs, and finds the scene's parts.</summary>
public abstract class Game
{
    protected Game(bool launch = true)
    {
        EngineHost.echo = false;
        EngineHost.frameTime = 0.02f;
        // A GUID in the file name gives each test a prefs file that no other test has written.
        EngineHost.Reset(Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt"));
        UniAndroidPermission.granted = false;
        Screen.width = 1280;
        Screen.height = 800;
        Scenes.Register();
        if (launch)
            Launch();
    }

    protected static void Launch()
    {
        EngineHost.LoadFirstScene();
        Run(1.5f);
    }

    protected static void Run(float seconds) { EngineHost.Run(seconds); }

    /// <summary>
    /// First throws when no scene object has that name, so a missing object fails the test at once.
    /// </summary>
    protected static GameObject Find(string name) { return EngineHost.SceneObjects().First(g => g.name == name); }

    protected static T Find<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }

    protected static GarageController Garage { get { return GarageController.instance; } }

    protected static Material BodyMaterial(string car) { return Find(car).GetComponentInChildren<ExtraController>().body.GetComponent<MeshRenderer>().material; }

    protected static string Hex(Color c)
    {
        // The Color32 conversion clamps and rounds each channel to a byte, so pure green with full
        // alpha gives #00FF00FF.
        Color32 c32 = c;
        return "#" + c32.r.ToString("X2") + c32.g.ToString("X2") + c32.b.ToString("X2") + c32.a.ToString("X2");
    }

    protected static void NoErrors() { Assert.Empty(EngineHost.errors); }

    /// <summary>Buys the shown car with the first launch's money.</summary>
    protected static void Buy()
    {
        Garage.BuySelectedCar();
        Run(1.5f);
    }

    /// <summary>Starts a game of that type from the garage and runs until it has begun.</summary>
    protected static void StartGame(int type, int difficulty = 0)
    {
        MenuController.instance.RacingBtn(type);
        if (type == 0)
            MenuController.instance.SetDifficulty(difficulty);
        Run(4);
    }

    protected static void Drive(float x, float z)
    {
        RCC_Camera.instance.playerCar.position = new Vector3(x, 0.6f, z);
        Run(0.2f);
    }

    protected static bool Active(string name) { return Find(name).activeInHierarchy; }

    protected static int Owned(string nameId) { return ObscuredPrefs.HasKey("ownCar" + nameId) ? 1 : 0; }
}
