/*
 * Holds transforms in positions, looked up by the index constants below, from Rims at 0 to Roof at
 * 8.
 */
using UnityEngine;

public class SportingPointPositions : MonoBehaviour
{
    public const int Rims = 0;
    public const int Plate = 1;
    public const int Glass = 2;
    public const int Color = 3;
    public const int Lable = 4;
    public const int Height = 5;
    public const int Spoiler = 6;
    public const int Hood = 7;
    public const int Roof = 8;

    public Transform[] positions;
}
