using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The garage names each balance by a word of its own; these are kept in PlayerAssets, where the
/// first launch and the reward cards add them.
/// </summary>
public class UpdateCarView : MonoBehaviour
{
    static readonly Dictionary<string, string> balances = new Dictionary<string, string>
    {
        { "exhastflameColor", PlayerAssets.Monday },
        { "chargeView", PlayerAssets.KEY },
        { "lightUnderCar", PlayerAssets.GEM },
        { "hood", PlayerAssets.NOS },
        { "rim", PlayerAssets.Turbo },
        { "glass", PlayerAssets.Exhaust },
        { "tire", PlayerAssets.Brake },
        { "spoiler", PlayerAssets.Engine },
        { "engine", PlayerAssets.Gear },
        { "dashboard", PlayerAssets.Steering },
        { "plate", PlayerAssets.Weight },
        { "color", PlayerAssets.Tire },
        { "lable", PlayerAssets.Fuel },
    };

    public static bool CheckValue(string id, ObscuredFloat value)
    {
        return PlayerAssets.CheckValue(balances[id], value);
    }

    public static void ChangeDown(string id, ObscuredFloat value)
    {
        PlayerAssets.Pay(balances[id], value);
    }

    public static void ChangeUp(string id, float value)
    {
        PlayerAssets.Add(balances[id], value);
    }
}
