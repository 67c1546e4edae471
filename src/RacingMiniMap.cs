/*
 * Empty component: Start and Update do nothing, so attaching it has no effect.
 */
using UnityEngine;

public class RacingMiniMap : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
