/*
 * Component holding an inspector-assigned array of Transforms alongside eight named integer
 * constants valued 0 through 7.
 */
using UnityEngine;

public class CameraPositions : MonoBehaviour
{
    public const int PLATE = 0;
    public const int RIMS = 1;
    public const int WINDOW = 2;
    public const int ROOF = 3;
    public const int HOOD = 4;
    public const int SPOILER = 5;
    public const int HEIGHT = 6;
    public const int UPGRADE = 7;
    public Transform[] positions;
}
