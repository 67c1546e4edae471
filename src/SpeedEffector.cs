using UnityEngine;

public class SpeedEffector : MonoBehaviour
{
   
    public float minSpeed = 150;
    public float maxSpeed = 280;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        float alpha = 0;
        if (RCC_Camera.instance.playerCar.GetComponent<RCC_CarControllerV3>().speed < minSpeed)
        {
            alpha = 0;
        }
        else
        {
            // At 215 the alpha is (215-150)/130 = 0.5, capped at 1.
            alpha = (RCC_Camera.instance.playerCar.GetComponent<RCC_CarControllerV3>().speed - minSpeed) / (maxSpeed - minSpeed);
            if (alpha>1)
            {
                alpha = 1;
            }
        }
        GetComponent<CanvasGroup>().alpha = alpha;
    }
}
