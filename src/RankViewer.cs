using UnityEngine;
using UnityEngine.UI;
public class RankViewer : MonoBehaviour
{
    Transform playerCar;
    // Start is called before the first frame update
    void Start()
    {
        playerCar = RCC_Camera.instance.playerCar;
    }

    // Update is called once per frame
    void Update()
    {
        // The +1 counts the player alongside the cars list.
        GetComponent<Text>().text = GameRanker.instance.GetRank(playerCar) + " I " + (RacingMaster.instance.cars.Count + 1);
    }
}
