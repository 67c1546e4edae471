/*
 * Each LateUpdate reads "steerType" (arrows by default), sets the two RCC steering flags and
 * chooses the on-screen control: arrows, the wheel circle, or neither when the accelerometer
 * steers. Because it polls every frame, a change in settings takes effect without reloading the
 * scene. An unknown value changes nothing and keeps the last state.
 */
using UnityEngine;

public class SteerTypeSelector : MonoBehaviour {
    public GameObject arrows;
    public GameObject circle;
    public const int Steer_Arrow = 0;
    public const int Steer_wheel = 1;
    public const int Steer_Accleromete = 2;

    void LateUpdate()
    {
        switch(PlayerPrefs.GetInt("steerType", Steer_Arrow))
        {
            case Steer_Arrow :
                RCC_Settings.Instance.useSteeringWheelForSteering = false;
                RCC_Settings.Instance.useAccelerometerForSteering = false;
                arrows.SetActive(true);
                circle.SetActive(false);
                break;
            case Steer_wheel :
                RCC_Settings.Instance.useSteeringWheelForSteering = true;
                RCC_Settings.Instance.useAccelerometerForSteering = false;
                arrows.SetActive(false);
                circle.SetActive(true);
                break;
            // Accelerometer mode hides both touch controls, since tilting replaces them.
            case Steer_Accleromete :
                RCC_Settings.Instance.useSteeringWheelForSteering = false;
                RCC_Settings.Instance.useAccelerometerForSteering = true;
                arrows.SetActive(false);
                circle.SetActive(false);
                break;
        }
    }
}
