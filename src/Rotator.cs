using UnityEngine;

public class Rotator : MonoBehaviour
{
    public Transform p;

    // Update is called once per frame
    void Update()
    {
        // Copies p's world rotation every frame. p must be assigned.
        transform.rotation = p.transform.rotation;
    }
}
