/*
 * Makes a two-phase flashing light by swapping the mesh material between m1 and m2 every rate
 * seconds of fixed time.
 */
using UnityEngine;

public class PoliceLights : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    
	}
	
	public Material m1, m2;
	float time;
	public float rate = 0.25f;
	int num;
	void FixedUpdate () {
        time += Time.fixedDeltaTime;
	    if(time > rate)
        {
            time = 0;
            num++;
            // num alternates 1, 0, 1, and so on, so the first swap after start shows m2.
            num%=2;
            if (num == 0)
                GetComponent<MeshRenderer>().material = m1;
            else
                GetComponent<MeshRenderer>().material = m2;
        }
	}
}
