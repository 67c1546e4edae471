/*
 * Fades this CanvasGroup in while the player's car boosts and out otherwise.
 */
using UnityEngine;

public class NOSEffector : MonoBehaviour
{
    RCC_CarControllerV3 playerCar;
    float alpha;
    public float rate = 0.05f;
   
    // Start is called before the first frame update
    void Start()
    {
        SetPlayerCar();
        
    }
    void SetPlayerCar()
    {
        playerCar = RCC_Camera.instance.playerCar.GetComponent<RCC_CarControllerV3>();
    }
    // Update is called once per frame
    void Update()
    {
        // A boostInput of 2 or more counts as boosting. At rate 0.05, fading in from 0 to 1 takes
        // 20 seconds, and fading out, ten times faster, takes 2 seconds.
        if (playerCar.boostInput < 2)
        {
            alpha-=rate* Time.deltaTime*10;
            if (alpha < 0)
            {
                alpha = 0;
            }
        }
        else
        {
            alpha += rate * Time.deltaTime;
            if (alpha > 1)
            {
                alpha = 1;
            }
        }
        GetComponent<CanvasGroup>().alpha = alpha;
    }
}
