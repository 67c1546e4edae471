/*
 * Static helpers keep each currency and upgrade-part count as a float in PlayerPrefs under the
 * string keys below. Add and Pay read, write and return the new total. Pay does not stop at zero,
 * so RewardController.GetChance calls CheckValue before paying.
 */
using UnityEngine;

public class PlayerAssets : MonoBehaviour {

	public const string Monday = "Monday";
    /// <summary>
    /// These strings are the saved keys (the gem key is "geo"), so changing any of them loses
    /// existing balances.
    /// </summary>
    public const string GEM = "geo";
	public const string KEY = "key";
	public const string RACE_CHance = "raceChance";
    public const string RACE_CHANGE_TIME = "raceChangeTime";
    public const string NOS = "nos";
    public const string Turbo = "turbo";
    public const string Exhaust = "exhaust";
    public const string Brake = "brake";
    public const string Engine = "engine";
    public const string Gear = "gear";
    public const string Weight = "weight";
    public const string Tire = "tire";
    public const string Fuel = "fuel";
    public const string Steering = "steering";
    /// <summary>
    /// A missing key reads as 0, so Add("nos", 3) on a new save stores and returns 3.
    /// </summary>
    public static float Add(string id, float value)
	{
        float v = PlayerPrefs.GetFloat(id);
        PlayerPrefs.SetFloat(id, v+value);
        return v+value;
	}
	public static float Pay(string id, float value)
	{
        float v = PlayerPrefs.GetFloat(id);
        PlayerPrefs.SetFloat(id, v-value);
        return v-value;
	}
	public static float GetValue(string id)
	{
        return PlayerPrefs.GetFloat(id);
	}
	public static bool CheckValue(string id, float value)
	{
        var data = PlayerPrefs.GetFloat(id);
        return data >= value;
	}
}
