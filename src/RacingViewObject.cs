/*
 * Places a world marker at the player's current or next race waypoint and turns it toward the
 * camera on the horizontal plane.
 */
using UnityEngine;

public class RacingViewObject : MonoBehaviour
{
    public enum Type { dest, next, destMode}
    public Type type;
    public float distance = 5f;

    void Update()
    {
        if (RacingMaster.instance != null)
        {
            // Once the player has passed the last waypoint, the marker stops updating. Without a
            // RacingMaster only destMode markers keep running, and they only do the facing step
            // below.
            if (RacingMaster.instance.PlayerCurrentWayPoint >= RacingMaster.instance.selectedWay.waypoints.Count)
            {
                return;
            }
        }
        else if (type != Type.destMode)
        {
            return;
        }
        switch (type)
        {
            case Type.dest:
                transform.position = RacingMaster.instance.selectedWay.waypoints[RacingMaster.instance.PlayerCurrentWayPoint].position;
                break;
            case Type.next:
                // On the final waypoint there is no next one, so the next marker hides its sprite.
                if (RacingMaster.instance.PlayerCurrentWayPoint < RacingMaster.instance.selectedWay.waypoints.Count-1)
                {
                    transform.position = RacingMaster.instance.selectedWay.waypoints[RacingMaster.instance.PlayerCurrentWayPoint+1].position;
                    GetComponent<SpriteRenderer>().enabled = true;
                }
                else
                {
                    GetComponent<SpriteRenderer>().enabled = false;
                }
                break;
        }
        // Within distance of the player car the marker keeps its last rotation. Beyond it, only
        // the yaw toward the camera is kept, so the marker stays upright.
        if((RCC_Camera.instance.playerCar.transform.position - transform.position).magnitude > distance)
        {
            transform.LookAt(RCC_Camera.instance.cam.transform);
            transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);
        }
    }
}
