/*
 * Pools police cars around the player. All cars start inactive in a queue. Every rate seconds,
 * SetCars activates queued cars at waypoints lying in a distance ring around the player and spaced
 * away from occupied points. Each frame, CollectCars deactivates any active car farther than
 * distanceToCollect and returns the car and its waypoint to the pool. The waypoints are the
 * grandchildren of this object, and Init in Start must build the lists before Update uses them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PoliceMaster : MonoBehaviour {
    /// <summary>
    /// allWayPoints holds every grandchild Transform; usedPoints holds the points currently
    /// occupied by an active car.
    /// </summary>
    List<Transform> allWayPoints;
    List<Transform> usedPoints;
    public ILP_AIPolice[] cars;
    /// <summary>
    /// Holds the inactive cars that are ready to spawn.
    /// </summary>
    Queue< ILP_AIPolice>carsQueue;
    float timer;
    public float rate = 5;
    public float distanceToCollect = 100;
    public float maxDistanceToSet=100;
    public float minDistanceToSet = 80;
    public float distanceBetweenPoint = 50;
    public int maxCars = 10;
    // Use this for initialization
    void Start () {
        Init();
	}
	
	// Update is called once per frame
	void Update () {
        CheckToSet();
        CollectCars();
	}
    void CheckToSet()
    {
        timer -= Time.deltaTime;
        // The timer starts at 0, so cars spawn on the first frame. Adding rate instead of
        // resetting keeps the cadence, so with rate 5 spawns come at about 0, 5 and 10 seconds.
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
            var c = cars[i];
            // Only active cars are checked, so a car already in the queue is not enqueued again.
            if (c.gameObject.activeSelf)
            {
                if ((c.transform.position - RCC_Camera.instance.playerCar.transform.position).magnitude > distanceToCollect)
                {
                    CollectCar(c);
                }
            }
        }
    }
    void CollectCar(ILP_AIPolice car)
    {
        car.gameObject.SetActive(false);
        carsQueue.Enqueue(car);
        // Frees the point so that it and the points near it can be picked again.
        usedPoints.Remove(car.Point);

    }
    void SetCars()
    {
        List<Transform> availablepoints = new List<Transform>();
        for (int i = 0; i < allWayPoints.Count; i++)
        {
            var w = allWayPoints[i];
            float d = (w.position - RCC_Camera.instance.playerCar.transform.position).magnitude;
            // Only waypoints between minDistanceToSet and maxDistanceToSet from the player, e.g.
            // 80 to 100, are candidates.
            if (d < maxDistanceToSet && d > minDistanceToSet)
            {
                bool tooClose = false;
                for (int j = 0; j < usedPoints.Count; j++)
                {
                    // Spacing is checked only against points occupied before this pass, so points
                    // picked in the same pass are not spaced against each other.
                    if ((usedPoints[j].position - w.position).magnitude < distanceBetweenPoint)
                    {
                        tooClose = true;
                        break;
                    }
                }
                if (tooClose==false)
                {
                    availablepoints.Add(w);
                }
            }
        }
        // Active cars number cars.Length minus the queue count, so this keeps at most maxCars
        // active. For example, with 12 cars and maxCars 10, spawning stops once 2 remain queued.
        while (availablepoints.Count > 0 && carsQueue.Count>cars.Length-maxCars)
        {
            var car = carsQueue.Dequeue();
            var p = availablepoints[Random.Range(0, availablepoints.Count)];
            availablepoints.Remove(p);
            InitCar(p,car);
        }
    }
    void InitCar(Transform point,ILP_AIPolice car )
    {
        car.transform.position = point.transform.position;
        // Spawns the car facing the player.
        car.transform.rotation = Quaternion.LookRotation(RCC_Camera.instance._playerCar.transform.position - point.transform.position);
        // Records the point so CollectCar can free it later.
        car.Point = point;

        car.gameObject.SetActive(true);
        car.isStop = false;
        usedPoints.Add(point);

    }
    void Init()
    {
        allWayPoints = new List<Transform>();
        foreach (Transform item in transform)
        {
            foreach (Transform w in item)
            {
                allWayPoints.Add(w);
            }
        }
        carsQueue = new Queue<ILP_AIPolice>();
        for (int i = 0; i < cars.Length; i++)
        {
            carsQueue.Enqueue(cars[i]);
        }
        usedPoints = new List<Transform>();
    }

}
