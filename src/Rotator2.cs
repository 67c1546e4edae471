/*
 * Each frame, forces the world rotation to the Euler angles in rot.
 */
using UnityEngine;

public class Rotator2 : MonoBehaviour
{

    public Vector3 rot;

    void Update()
    {
        transform.eulerAngles = rot;
    }
}
