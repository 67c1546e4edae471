using UnityEngine;

/// <summary>
/// A pooled police car: the car controller's AI car, with the waypoint it was placed on.
/// </summary>
public class ILP_AIPolice : RCC_AICarController
{
    public Transform Point;
    public bool isStop;
}
