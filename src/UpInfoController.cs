/*
 * Shows the selected car's speed, acceleration, control and NOS stats, plus the gain that the
 * upgrade type in GarageController.UpView would add. It polls that field each frame and recomputes
 * only when it changes, and it also recomputes whenever the panel is enabled. Each stat shows the
 * current value as text and the gain as "+n". A fill bar is sized by the value after the upgrade.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpInfoController : MonoBehaviour
{
    /// <summary>
    /// Initial value differs from GarageController's -1, so the first Update sees a change and
    /// redraws.
    /// </summary>
    private int upView = -100;
    public Color32 viewColor;
    public Color32 upColor;
    public Text speed_text;
    public Text power_text;
    public Text controll_text;
    public Text nos_text;

    public Text speed_text_up;
    public Text power_text_up;
    public Text controll_text_up;
    public Text nos_text_up;

    public Image speed_fill;
    public Image power_fill;
    public Image controll_fill;
    public Image nos_fill;

    // Update is called once per frame
    void Update()
    {
        if (upView != GarageController.instance.UpView)
        {
            upView = GarageController.instance.UpView;
            UpdateInfo();
        }
    }

    private void OnEnable()
    {
        UpdateInfo();
    }


    /// <summary>
    /// Stats come from PowerManager.calPower for the selected car. The fill is the post-upgrade
    /// value over that stat's maximum, so with a maximum of 200 and 130 after, the bar is 0.65
    /// full.
    /// </summary>
    private void UpdateInfo()
    {
        CarBasicInfo cb = GarageController.instance.cars[GarageController.instance.selectedCarId].GetComponent<CarBasicInfo>();
        // Passing -1 gives current stats, and upView gives stats after that upgrade.
        float speed_current = PowerManager.calPower(PowerManager.Speed, cb, GarageController.instance.selectedCar, -1);
        float power_current = PowerManager.calPower(PowerManager.Acceleration, cb, GarageController.instance.selectedCar, -1);
        float controll_current = PowerManager.calPower(PowerManager.Controll, cb, GarageController.instance.selectedCar, -1);
        float nos_current = PowerManager.calPower(PowerManager.NOS, cb, GarageController.instance.selectedCar, -1);

        float speed_after = PowerManager.calPower(PowerManager.Speed, cb, GarageController.instance.selectedCar, upView);
        float power_after = PowerManager.calPower(PowerManager.Acceleration, cb, GarageController.instance.selectedCar, upView);
        float controll_after = PowerManager.calPower(PowerManager.Controll, cb, GarageController.instance.selectedCar, upView);
        float nos_after = PowerManager.calPower(PowerManager.NOS, cb, GarageController.instance.selectedCar, upView);

        // Gains are after minus current: with speed 120 now and 130 after, the text reads 120 and
        // the gain reads +10.
        float speed_up = speed_after - speed_current;
        float power_up = power_after - power_current;
        float controll_up = controll_after - controll_current;
        float nos_up = nos_after - nos_current;

        speed_text.text = speed_current + string.Empty;
        speed_text_up.text = "+" + speed_up;
        speed_fill.fillAmount = speed_after / PowerManager.MaxSpeedValue;

        // A zero gain hides the +n text and colours the bar with viewColor, while any gain uses
        // upColor. The same rule repeats for the other three stats.
        if (speed_up == 0) {
            speed_text_up.text = string.Empty;
            speed_fill.color = viewColor;
        } else {
            speed_fill.color = upColor;
        }

        power_text.text = power_current + string.Empty;
        power_text_up.text = "+" + power_up;
        power_fill.fillAmount = power_after / PowerManager.MaxAccelerationValue;

        if (power_up == 0) {
            power_text_up.text = string.Empty;
            power_fill.color = viewColor;
        } else {
            power_fill.color = upColor;
        }

        controll_text.text = controll_current + string.Empty;
        controll_text_up.text = "+" + controll_up;
        controll_fill.fillAmount = controll_after / PowerManager.MaxcontrollValue;

        if (controll_up == 0) {
            controll_text_up.text = string.Empty;
            controll_fill.color = viewColor;
        } else {
            controll_fill.color = upColor;
        }

        nos_text.text = nos_current + string.Empty;
        nos_text_up.text = "+" + nos_up;
        nos_fill.fillAmount = nos_after / PowerManager.MaxNOSValue;

        if (nos_up == 0) {
            nos_text_up.text = string.Empty;
            nos_fill.color = viewColor;
        } else {
            nos_fill.color = upColor;
        }


    }
}
