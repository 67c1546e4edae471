using UnityEngine;

/// <summary>
/// Puts the sporting menu's world points on the shown car's sporting positions.
/// </summary>
public class WorldSportingController : MonoBehaviour
{
    public Transform[] points;

    public void SetPoints(Transform[] positions)
    {
        for (int i = 0; i < points.Length && i < positions.Length; i++)
        {
            points[i].position = positions[i].position;
        }
    }
}
