using UnityEngine;

public class CarViewController : MonoBehaviour
{
    public int id;
    public ExtraController extra;
    public CameraPositions cameraPositions;
    public SportingPointPositions sportingPoints;

    // Start is called before the first frame update
    void Start()
    {
        // Start overwrites the inspector values with the children's components.
        extra = GetComponentInChildren<ExtraController>();
        cameraPositions = GetComponentInChildren<CameraPositions>();

    }

    // Update is called once per frame
    void Update()
    {

    }
}
