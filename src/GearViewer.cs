using UnityEngine;
using UnityEngine.UI;
public class GearViewer : MonoBehaviour
{
    RCC_CarControllerV3 playerCar;
    // Start is called before the first frame update
    void Start()
    {
        // The player car is read once, so it must be spawned before this Start.
        playerCar = RCC_Camera.instance.playerCar.GetComponent<RCC_CarControllerV3>();
    }

    // Update is called once per frame
    void Update()
    {
        // Shows the gear number as the controller reports it.
        GetComponent<Text>().text = playerCar.currentGear.ToString();
    }
}
