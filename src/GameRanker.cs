/*
 * Each frame, works out the player's race position by counting the cars ahead of them, and keeps
 * it in rank for GetRank to return.
 */
using UnityEngine;

public class GameRanker : MonoBehaviour {
	public static GameRanker instance;
	public int rank;
	void Awake(){
		MakeSingleton ();
	}
	void MakeSingleton(){
		instance = this;
	}
	
	void Update () {
		// Once the game has ended, rank stays at its last value.
		if (GameState.instanse.gameEnded) {
			return;
		}
		if (RacingMaster.instance == null) {
			return;
		}
		rank = CalRanks ();
	}
	int CalRanks(){
		int myRank = 1;
		for (int i=0; i<RacingMaster.instance.cars.Count; i++) {
			// A car that has passed more waypoints than the player counts as ahead.
			if(RacingMaster.instance.cars[i].GetComponent<RCC_AICarController>().totalWaypointPassed > RacingMaster.instance.PlayerCurrentWayPoint){
				myRank ++;
				continue;
			}
			if(RacingMaster.instance.cars[i].GetComponent<RCC_AICarController>().totalWaypointPassed == RacingMaster.instance.PlayerCurrentWayPoint){
				// On a waypoint tie, the car nearer the waypoint the player is heading for counts
				// as ahead.
				if((RacingMaster.instance.cars[i].transform.position - RacingMaster.instance.selectedWay.waypoints[RacingMaster.instance.PlayerCurrentWayPoint].transform.position).magnitude 
				   < (RCC_Camera.instance._playerCar.transform.position - RacingMaster.instance.selectedWay.waypoints[RacingMaster.instance.PlayerCurrentWayPoint].transform.position).magnitude){
					myRank ++;
					continue;
				}
			}
		}
		return myRank;
	}

	/// <summary>
	/// Ignores t and returns the player's stored rank.
	/// </summary>
	public int GetRank(Transform t){
		return rank;
	}
}
