/*
 * Recycles a fixed pool of AI traffic cars around the player. Every rate seconds it places queued
 * cars on waypoints that lie in a ring between minDistanceToSet and maxDistanceToSet from the
 * player and are not within distanceBetweenPoint of an occupied point. Each frame it deactivates
 * cars farther than distanceToCollect and returns them to the queue. usedPoints holds the waypoint
 * each active car started on, so collecting a car frees its spot. Start builds the lists that
 * Update relies on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WayPointMaster : MonoBehaviour
{
    List<Transform> allWayPoints;
    List<Transform> usedPoints;
    /// <summary>
    /// The whole pool: every car starts in the queue, and cars are reused rather than created.
    /// </summary>
    public CALVIRIO_AITraffic[] cars;
    Queue<CALVIRIO_AITraffic> carsQueue;
    public float rate = 5;
    public float distanceToCollect = 100;
    public float maxDistanceToSet = 100;
    public float minDistanceToSet = 80;
    public float distanceBetweenPoint = 50;
    public int maxCars = 10;
    /// <summary>
    /// Starts at 0, so the first spawn happens on the first frame. Adding rate instead of resetting
    /// the timer keeps the cadence steady.
    /// </summary>
    float timer;
    // Start is called before the first frame update
    void Start()
    {
        Init();
       
    }

    // Update is called once per frame
    void Update()
    {
        CheckToSet();
        CollectCars();
    }
    void CheckToSet()
    {
        timer -= Time.deltaTime;
        if (timer < 0)
        {
            timer += rate;
            SetCars();
        }
    }
    void CollectCars()
    {
        for (int i = 0; i < cars.Length; i++)
        {
            CALVIRIO_AITraffic car = cars[i];
            if (car.gameObject.activeSelf == true)
            {
                if ((car.transform.position - RCC_Camera.instance.playerCar.transform.position).magnitude > distanceToCollect)
                {
                    CollectCar(car);
                }
            }
        }
    }
    void CollectCar(CALVIRIO_AITraffic car)
    {
        car.gameObject.SetActive(false);
        carsQueue.Enqueue(car);
        // Freeing the car's point lets a new car spawn near it again.
        usedPoints.Remove(car.Point);
    }
     void SetCars()
    {
        List<Transform> choosePoints = new List<Transform>();
        for (int i = 0; i < allWayPoints.Count; i++)
        {
            float distance = (allWayPoints[i].position - RCC_Camera.instance.playerCar.transform.position).magnitude;
            // Spawns fall between 80 and 100 units, within the 100-unit collect distance.
            if (distance < maxDistanceToSet && distance > minDistanceToSet)
            {
                bool tooClose = false;
                for (int j = 0; j < usedPoints.Count; j++)
                {
                    if ((usedPoints[j].position - allWayPoints[i].position).magnitude < distanceBetweenPoint)
                    {
                        tooClose = true;
                        break;
                    }
                }
                if (!tooClose)
                {
                    choosePoints.Add(allWayPoints[i]);
                }
            }
        }
        // The queue may not shrink below cars.Length - maxCars, which caps active cars at maxCars.
        // For example, with 15 cars and maxCars 10, spawning stops once 5 cars remain queued. Each
        // chosen point is removed from the list, so no two cars get the same point in one pass.
        while (choosePoints.Count > 0 && carsQueue.Count > cars.Length - maxCars)
        {
            CALVIRIO_AITraffic car = carsQueue.Dequeue();
            Transform point = choosePoints[Random.Range(0, choosePoints.Count)];
            choosePoints.Remove(point);
            InitCar(point, car);
        }
    }
    void InitCar(Transform point, CALVIRIO_AITraffic car)
    {
        car.transform.position = point.transform.position;
        car.transform.rotation = point.transform.rotation;
        car.Point = point;
        RCC_AIWaypointsContainer c = point.transform.parent.GetComponent<RCC_AIWaypointsContainer>();
        car.waypointsContainer = c;
        // The waypoint's index among its container's children becomes the car's current waypoint,
        // so the car drives on from where it appears.
        int i = 0;
        foreach (Transform p in c.transform)
        {
            if (p == point)
            {
                break;
            }
            i++;
        }
        car.currentWaypoint = i;
        car.gameObject.SetActive(true);
        car.isStop = false;
        usedPoints.Add(point);
    }
    
    void Init()
    {
        allWayPoints = new List<Transform>();
        // Each child of this object is one route, and its children are the waypoints. Each
        // waypoint's parent must carry an RCC_AIWaypointsContainer for InitCar.
        foreach (Transform way in transform)
        {
            foreach (Transform point in way)
            {
                allWayPoints.Add(point);
            }
        }
        carsQueue = new Queue<CALVIRIO_AITraffic>();
        for (int i = 0; i < cars.Length; i++)
        {
            carsQueue.Enqueue(cars[i]);
        }
        usedPoints = new List<Transform>();
    }
}
