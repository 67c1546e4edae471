/*
 * Positions a minimap marker for the target Transform p, and hides the marker's Image while p is
 * null. Each frame it maps the player car's and the target's x/z positions into the map plane.
 * When they are farther apart than distance, it pulls the marker to exactly test units from the
 * player, along the line toward the target.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapObject : MonoBehaviour {
    public Transform p;
    public float test;
    public float distance = 1;
    float scaler = 0.512f;

	void Start () {
	
	}
	
	void Update () {
        if (p == null)
        {
            GetComponent<Image>().enabled = false;
            return;
        }
        else
        {
            GetComponent<Image>().enabled = true;
        }
        // Local x and z become map x and y, scaled by 0.512 and negated. For example, a local
        // position of (100, _, 50) becomes (-51.2, -25.6).
        Vector3 playerPos = new Vector3(RCC_Camera.instance.playerCar.transform.localPosition.x, RCC_Camera.instance. playerCar.transform.localPosition.z, 0) * scaler * -1;
        Vector3 targetPos = new Vector3(p.localPosition.x, p.localPosition.z, 0) * scaler * -1;
        Vector3 d = new Vector3(targetPos.x, targetPos.y);
        if ((playerPos - targetPos).magnitude > distance)
        {
            d =playerPos+ (targetPos - playerPos).normalized*test;
        }
        transform.localPosition = d;
    }
}
