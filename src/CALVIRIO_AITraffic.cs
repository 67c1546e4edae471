using UnityEngine;

/// <summary>
/// A pooled traffic car: the car controller's AI car, with the waypoint it was placed on.
/// </summary>
public class CALVIRIO_AITraffic : RCC_AICarController
{
    public Transform Point;
    public bool isStop;
}
