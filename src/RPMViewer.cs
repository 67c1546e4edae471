using UnityEngine;
using UnityEngine.UI;
public class RPMViewer : MonoBehaviour
{
    RCC_CarControllerV3 playerCar;
    // Start is called before the first frame update
    void Start()
    {
        playerCar = RCC_Camera.instance.playerCar.GetComponent<RCC_CarControllerV3>();
    }

    // Update is called once per frame
    void Update()
    {
        // Rounded to whole RPM.
        GetComponent<Text>().text = Mathf.Round(playerCar.engineRPM).ToString();
    }
}
