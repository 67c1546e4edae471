/*
 * Runs the timed point-to-point mission. SetMissiton picks a random destination and a start more
 * than minDistance away, sets a countdown from their distance, points the map marker and destView
 * at the destination, and rings a chime. SetCar then moves the player car to the start, so Do
 * calls them in that order; FreeRiding only relocates the car. Update counts the timer down
 * outside free ride, and CheckGameEnd ends the game on timeout or on arrival within 10 units.
 * Either way it shows the end view and creates a reward box four seconds later.
 */
using UnityEngine;
using System.Collections;

public class MissitionsMaster : MonoBehaviour {
    public static MissitionsMaster instance;
    public MapObject tagetViewer;
    public Transform sources;
    public Transform destinations;
    public Transform source;
    public Transform destination;
    public GameObject destView;
    public float timer;
    public float minDistance = 500;
    public GameObject TimeViewer;
    public DingDing dingding;
    void Awake()
    {
        instance = this;
    }
    public void Do()
    {
       SetMissiton();
        SetCar();
    }
    public void FreeRiding()
    {
        source = sources.GetChild(Random.Range(0, sources.GetChildCount()));
        SetCar();
    }
    void Update () {
	if(GameState.instanse.gameEnded)
            return;
        // Free ride runs no countdown, so the mission never ends here.
        if (GameState.instanse.gameType == GameState.GAME_FREE_RIDE)
            return;
        timer -= Time.deltaTime;
        CheckGameEnd();
	}
    bool CheckGameEnd()
    {
        if (timer <= 0)
        {
            GameState.instanse.gameEnded = true;
            // A timeout pays a box count of 0, or 1 when the connection check passes.
            int count = 0;
            if (RewardController.instance.CheckNetConnection())
            {
                count++;
            }
            StartCoroutine(PayReward(count));
            EndGameView.instance.Show(1);
            return true;
        }
        else 
        if((RCC_Camera.instance.playerCar.transform.position-destination.position).magnitude<10)
        {
            GameState.instanse.gameEnded = true;
            GetComponents<AudioSource>()[0].Play();
            // Arrival pays one more than a timeout: 1, or 2 with a connection.
            int count = 1;
            if (RewardController.instance.CheckNetConnection())
            {
                count++;
            }
            StartCoroutine(PayReward(count));
            EndGameView.instance.Show(0);
            return true;
        }
        return false;
    }
    IEnumerator PayReward(int id)
    {
        yield return new WaitForSeconds(4);
        RewardController.instance.CreateBox(RewardController.SMALL_BOX_3,id);
    }
    public void SetMissiton()
    {
        destination = destinations.GetChild(Random.Range(0, destinations.GetChildCount()));
        // Keeps redrawing the start until it lies more than minDistance from the destination; the
        // loop has no attempt limit.
        while (true)
        {
            source = sources.GetChild(Random.Range(0, sources.GetChildCount()));
            if ((source.position - destination.position).magnitude > minDistance)
                break;

        }
        // Allows 30 seconds plus one second per 15 units of straight-line distance, so a 600-unit
        // trip gives 30 + 40 = 70 seconds.
        timer= 30 + (source.position - destination.position).magnitude /15;
        tagetViewer.p = destination;
        destView.transform.position = destination.transform.position;
        TimeViewer.SetActive(true);
        StartCoroutine(dinnng());
    }
    IEnumerator dinnng()
    {
        yield return new WaitForSeconds(0.2f);
        dingding.Ding();
    }
    void SetCar()
    {
        // Takes the source's x and z but fixes the height at 0.6.
        RCC_Camera.instance.playerCar.transform.position = new Vector3(source.position.x, 0.6f, source.position.z);
        RCC_Camera.instance.playerCar.transform.rotation = source.rotation;
        RCC_Camera.instance.SetPlayerCar(RCC_Camera.instance._playerCar.gameObject);
    }
}
