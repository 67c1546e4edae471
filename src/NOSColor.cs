using UnityEngine;

public class NOSColor : MonoBehaviour {
    public Color32 normal;
    public Color32 highlight;
    public Color32 on;
	void Update () {
	if(GameState.instanse==null)
        return;
        // Normal color while any nos is left, highlight at zero or below.
        if (GameState.instanse.nos >0)
        {
            GetComponent<UnityEngine.UI.Image>().color = normal;
        }
        else
        {
            GetComponent<UnityEngine.UI.Image>().color = highlight;
        }
	}
}
