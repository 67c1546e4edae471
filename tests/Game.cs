using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as example/ does, on fresh prefs, and finds the scene's parts.</summary>
public abstract class Game
{
    protected Game()
    {
        EngineHost.echo = false;
        EngineHost.Reset(Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt"));
        UniAndroidPermission.granted = false;
        Scenes.Register();
        EngineHost.LoadFirstScene();
        EngineHost.Run(1.5f);
    }

    protected static void Run(float seconds) { EngineHost.Run(seconds); }

    protected static GameObject Find(string name)
    {
        return EngineHost.SceneObjects().First(g => g.name == name);
    }

    protected static T Find<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }

    protected static void NoErrors() { Assert.Empty(EngineHost.errors); }

    /// <summary>Buys the shown car with the first launch's money.</summary>
    protected static void Buy()
    {
        GarageController.instance.BuySelectedCar();
        Run(1.5f);
    }

    protected static void StartGame(int type, int difficulty = 0)
    {
        MenuController.instance.RacingBtn(type);
        if (type == 0)
            MenuController.instance.SetDifficulty(difficulty);
        Run(4);
    }
}
