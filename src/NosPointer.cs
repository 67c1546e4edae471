using UnityEngine;

public class NosPointer : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    if(GameState.instanse == null)
            return;
        // The pointer is visible only while the player has no NOS left.
        if (GameState.instanse.nos > 0)
        {
            GetComponent<CanvasGroup>().alpha = 0;
        }
        else
        {
            GetComponent<CanvasGroup>().alpha =1;
        }
	}
}
