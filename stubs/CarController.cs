// Plain stand-in for the car controller asset (RCC): no car physics. The cars keep the values
// that the game and the host give them; the camera keeps which car is the player's.
using System.Collections.Generic;
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public static RCC_Camera instance;
    public RCC_CarControllerV3 _playerCar;
    public Camera cam;
    public float maxShakeAmount;

    public Transform playerCar { get { return _playerCar == null ? null : _playerCar.transform; } }

    void Awake()
    {
        instance = this;
    }

    public void SetPlayerCar(GameObject player)
    {
        _playerCar = player.GetComponent<RCC_CarControllerV3>();
    }
}

public class RCC_CarControllerV3 : MonoBehaviour
{
    public float speed;
    public float engineRPM;
    public int currentGear;
    public float boostInput = 1;
    public float maxspeed;
    public float engineTorque;
    public float steerAngle;

    /// <summary>Turns the boost on.</summary>
    public void SetNOS()
    {
        boostInput = 2.5f;
    }
}

public class RCC_AICarController : MonoBehaviour
{
    public RCC_AIWaypointsContainer waypointsContainer;
    public int currentWaypoint;
    public int totalWaypointPassed;
    public bool limitSpeed;
    public float maximumSpeed = 100;
}

public class RCC_AIWaypointsContainer : MonoBehaviour
{
    public List<Transform> waypoints;
}

public class RCC_Settings : ScriptableObject
{
    static RCC_Settings instance;
    public bool useSteeringWheelForSteering;
    public bool useAccelerometerForSteering;

    public static RCC_Settings Instance
    {
        get
        {
            if (instance == null)
                instance = CreateInstance<RCC_Settings>();
            return instance;
        }
    }
}
