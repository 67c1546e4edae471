/*
 * Runs a checkpoint race along a randomly chosen waypoint route. Do calls SelectNewWay and then
 * InitCars. SelectNewWay picks the route and shows the map markers and rank view. InitCars spawns
 * three AI rivals at the start and places the player beside them. Each frame, Update checks
 * whether the player is within 10 units of the current waypoint; if so, it plays a sound,
 * advances, and moves the markers. Passing the last waypoint ends the game, shows the end view,
 * and creates a reward box based on rank and the "diff" preference.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class PoliceMissitionMaster : MonoBehaviour {
    public static PoliceMissitionMaster instance;
    public MapObject dest;
    public MapObject nextdest;
    public Transform waysParent;
    /// <summary>
    /// SelectNewWay appends to this list without clearing it, so any entries already present stay
    /// in the draw.
    /// </summary>
    public List<RCC_AIWaypointsContainer> ways;
    public GameObject[] carsAI;
    public List<GameObject> cars;

    public RCC_AIWaypointsContainer selectedWay;
    /// <summary>
    /// Starts at 1 because every car begins at waypoint 0.
    /// </summary>
    public int PlayerCurrentWayPoint = 1;
    public GameObject RankViewer;

    // Use this for initialization
    public void Do()
    {
        SelectNewWay();
        InitCars();
    }
    void Awake()
    {
        instance = this;
    }
    void SelectNewWay()
    {
      

        foreach (var w in waysParent)
        {
            // Each child of waysParent is expected to carry an RCC_AIWaypointsContainer.
            ways.Add(((Transform)w).GetComponent<RCC_AIWaypointsContainer>());
        }

        // The integer Random.Range excludes its upper bound, so any index in the list can be
        // picked.
        int selectedIndex = Random.Range(0, ways.Count);
        selectedWay = ways[selectedIndex];

        SetMap();

            RankViewer.SetActive(true);

    }

    // Update is called once per frame
    void Update()
    {
        // Once the game has ended, checkpoint tracking stops.
        if (GameState.instanse.gameEnded)
            return;
        CheckPlayerPoint();
    }

    /// <summary>
    /// After 3.5 seconds, picks a box count from rank and difficulty. Rank 1 gives 5, 4 or 3 for
    /// difficulty 0, 1 or 2; rank 2 gives 4, 3 or 2; rank 3 gives 3, 2 or 1; rank 4 gives 0. A
    /// connection adds 1, so rank 2 on difficulty 1 while online gives 4.
    /// </summary>
    IEnumerator payReward()
    {
        yield return new WaitForSeconds(3.5f);
        // Difficulty defaults to 0 when the preference was never stored.
        int difficulty = PlayerPrefs.GetInt("diff");
        int count = 0;
        if (RewardController.instance.CheckNetConnection())
        {
            count++;
        }
        // Ranks or difficulties outside the listed cases create no box.
        switch (GameRanker.instance.rank)
        {
            case 1:
                switch (difficulty)
                {
                    case 0:

                        RewardController.instance.CreateBox(RewardController.NORM_BOX_9, 5+count);
                        break;
                    case 1:

                        RewardController.instance.CreateBox(RewardController.NORM_BOX_9, 4 + count);

                        break;
                    case 2:

                        RewardController.instance.CreateBox(RewardController.NORM_BOX_9, 3 + count);
                        break;
                  
                }
                break;
            case 2:
                switch (difficulty)
                {
                    case 0:

                        RewardController.instance.CreateBox(RewardController.NORM_BOX_9, 4 + count);
                        break;
                    case 1:

                        RewardController.instance.CreateBox(RewardController.NORM_BOX_9, 3 + count);

                        break;
                    case 2:

                        RewardController.instance.CreateBox(RewardController.NORM_BOX_9, 2 + count);
                        break;

                }
                break;
            case 3:

                switch (difficulty)
                {
                    case 0:

                        RewardController.instance.CreateBox(RewardController.NORM_BOX_9, 3 + count);
                        break;
                    case 1:

                        RewardController.instance.CreateBox(RewardController.NORM_BOX_9, 2 + count);

                        break;
                    case 2:

                        RewardController.instance.CreateBox(RewardController.NORM_BOX_9, 1 + count);
                        break;

                }
                break;
            case 4:
                RewardController.instance.CreateBox(RewardController.NORM_BOX_9, 0 + count);
                break;
        }

    }
    bool CheckGameEnd()
    {
        // The index reaches Count only after the last waypoint has been passed.
        if (PlayerCurrentWayPoint >= selectedWay.waypoints.Count)
        {
            GameState.instanse.gameEnded = true;
            StartCoroutine(payReward());
            EndGameView.instance.Show(2);
            return true;
        }
        return false;
    }
    void InitCars()
    {

        int difficulty = PlayerPrefs.GetInt("diff");

        // Three indices into carsAI choose the rivals' prefabs.
        List<int> aiIndices = PowerManager.GenerateRandom(3, 0, carsAI.Length);

        var car1 = Instantiate(carsAI[aiIndices[0]]);
        // The rivals and the player form a 2-by-2 grid around waypoint 0, offset by ±3.5 on world
        // x and z and lifted 0.6. The grid does not rotate with the waypoint.
        car1.transform.position = selectedWay.waypoints[0].transform.position + new Vector3(3.5f, 0.6f, 3.5f);
        car1.transform.rotation = selectedWay.waypoints[0].transform.rotation;
        car1.GetComponent<RCC_AICarController>().waypointsContainer = selectedWay;
        // Rivals head for waypoint 1, the same target the player starts with.
        car1.GetComponent<RCC_AICarController>().currentWaypoint = 1;
        car1.GetComponent<RCC_AICarController>().totalWaypointPassed = 1;
        var car2 = Instantiate(carsAI[aiIndices[1]]);

        car2.transform.position = selectedWay.waypoints[0].transform.position + new Vector3(-3.5f, 0.6f, 3.5f);
        car2.transform.rotation = selectedWay.waypoints[0].transform.rotation;
        car2.GetComponent<RCC_AICarController>().waypointsContainer = selectedWay;
        car2.GetComponent<RCC_AICarController>().currentWaypoint = 1;
        car2.GetComponent<RCC_AICarController>().totalWaypointPassed = 1;
        var car3 = Instantiate(carsAI[aiIndices[2]]);
        car3.transform.position = selectedWay.waypoints[0].transform.position + new Vector3(3.5f, 0.6f, -3.5f);
        car3.transform.rotation = selectedWay.waypoints[0].transform.rotation;
        car3.GetComponent<RCC_AICarController>().waypointsContainer = selectedWay;
        car3.GetComponent<RCC_AICarController>().currentWaypoint = 1;
        car3.GetComponent<RCC_AICarController>().totalWaypointPassed = 1;


        // Difficulty 0 leaves the rivals uncapped. Difficulty 1 caps each rival at 90 to 119 and
        // difficulty 2 at 70 to 89, since the integer Random.Range excludes its maximum. A higher
        // difficulty value therefore means slower rivals.
        switch (difficulty)
        {
            case 0:
                break;
            case 1:
                car1.GetComponent<RCC_AICarController>().limitSpeed = true;
                car1.GetComponent<RCC_AICarController>().maximumSpeed = Random.Range(90, 120);

                car2.GetComponent<RCC_AICarController>().limitSpeed = true;
                car2.GetComponent<RCC_AICarController>().maximumSpeed = Random.Range(90, 120);

                car3.GetComponent<RCC_AICarController>().limitSpeed = true;
                car3.GetComponent<RCC_AICarController>().maximumSpeed = Random.Range(90, 120);
                break;
            case 2:
                car1.GetComponent<RCC_AICarController>().limitSpeed = true;
                car1.GetComponent<RCC_AICarController>().maximumSpeed = Random.Range(70, 90);

                car2.GetComponent<RCC_AICarController>().limitSpeed = true;
                car2.GetComponent<RCC_AICarController>().maximumSpeed = Random.Range(70, 90);

                car3.GetComponent<RCC_AICarController>().limitSpeed = true;
                car3.GetComponent<RCC_AICarController>().maximumSpeed = Random.Range(70, 90);
                break;
        }

        cars.Add(car1);
        cars.Add(car2);
        cars.Add(car3);
        // The player takes the remaining corner of the grid, behind and to the left in world axes.
        RCC_Camera.instance.playerCar.transform.position = selectedWay.waypoints[0].transform.position+new Vector3(-3.5f,0.6f,-3.5f);
        RCC_Camera.instance.playerCar.transform.rotation = selectedWay.waypoints[0].transform.rotation;
        RCC_Camera.instance.SetPlayerCar(RCC_Camera.instance._playerCar.gameObject);

    }

    void CheckPlayerPoint()
    {
        // The player counts as reaching a waypoint within 10 units of it.
        if ((selectedWay.waypoints[PlayerCurrentWayPoint].position - RCC_Camera.instance.playerCar.transform.position).magnitude < 10)
        {
            GetComponent<AudioSource>().Play();
            PlayerCurrentWayPoint++;
            // The end check runs before SetMap so that SetMap never indexes past the last
            // waypoint.
            if (CheckGameEnd())
                return;
            SetMap();
        }
    }
    void SetMap()
    {
        // dest marks the current waypoint and nextdest the one after it; a null p makes MapObject
        // hide that marker.
        dest.p = selectedWay.waypoints[PlayerCurrentWayPoint];
        if (PlayerCurrentWayPoint < selectedWay.waypoints.Count - 1)
        {
            nextdest.p = selectedWay.waypoints[PlayerCurrentWayPoint + 1];
        }
        else
        {
            nextdest.p = null;
        }
    }
}
