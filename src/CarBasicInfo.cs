using UnityEngine;

/// <summary>
/// A car's name, prices and base stats, set on each car in the scene.
/// </summary>
public class CarBasicInfo : MonoBehaviour
{
    public string nameId;
    public int cashCost;
    public int keyCost;
    public int geoCost;
    public int class_id;
    public AudioClip soundEngine;
    public float basicSpeed;
    public float basicAcceleration;
    public float basicCongroll;
    public float basicNOS;
}
