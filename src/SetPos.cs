/*
 * Each frame, copies p's local position onto this object's local position.
 */
using UnityEngine;

public class SetPos : MonoBehaviour
{

    public Transform p = null;

    void Start()
    {
    }


    void Update()
    {
        transform.localPosition = p.localPosition;
    }
}
