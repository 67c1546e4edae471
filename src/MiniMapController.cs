/*
 * Drives a minimap. Each frame it shifts the map by the player's X and Z scaled to map units and
 * rotates it by the player's yaw. During a race it also places a marker for each opponent.
 */
using UnityEngine;
using UnityEngine.UI;
public class MiniMapController : MonoBehaviour
{
    Transform playerCar;
    public Transform[] otherCars;
    public Transform  mapRot;
    public Transform  mapPos;
    public Transform[] carViewer;
    public float mapSize = 512f;
    public float terrianSize = 1000f;
    float scaler = 1f;
    // Start is called before the first frame update
    void Start()
    {
        playerCar = RCC_Camera.instance.playerCar;
        SetScaler();
    }
    void SetScaler()
    {
        // 512 / 1000 gives 0.512, so a car at x 200, z -100 maps to (102.4, -51.2); world Z
        // becomes map Y.
        scaler = mapSize / terrianSize;
    }
    // Update is called once per frame
    void Update()
    {
        if (playerCar == null)
        {
            return;
        }
        MoveMap();
        RoteMap();
        if(RacingMaster.instance != null)
        {
            // carViewer needs at least as many entries as RacingMaster has cars. Markers use the
            // opponents' local positions and their negated yaw.
            for (int i = 0; i < RacingMaster.instance.cars.Count; i++)
            {
                carViewer[i].gameObject.SetActive(true);
                carViewer[i].localPosition = new Vector3(RacingMaster.instance.cars[i].transform.localPosition.x, RacingMaster.instance.cars[i].transform.localPosition.z, 0) * scaler;
                carViewer[i].localEulerAngles = new Vector3(0, 0, -RacingMaster.instance.cars[i].transform.eulerAngles.y);
            }
        }
       

    }
    void MoveMap()
    {
        mapPos.transform.localPosition = new Vector3(playerCar.transform.localPosition.x, playerCar.transform.localPosition.z, 0) * scaler;
    }
    void RoteMap()
    {
        mapRot.localEulerAngles = new Vector3(0, 0, playerCar.transform.localEulerAngles.y);
    }
}
