/*
 * On start, sends its NavMeshAgent toward the world origin; Update is empty.
 */
using UnityEngine;

public class NavMeshTest : MonoBehaviour {

	void Start () {
        GetComponent<UnityEngine.AI.NavMeshAgent>().SetDestination(Vector3.zero);

	}
	
	void Update () {
	
	}
}
