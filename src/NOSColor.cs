/*
 * Sets its Image colour each frame: normal while GameState reports nos above zero, highlight
 * otherwise. It does nothing until GameState.instanse exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class NOSColor : MonoBehaviour {
    public Color32 normal;
    public Color32 highlight;
    public Color32 on;
	void Update () {
	if(GameState.instanse==null)
        return;
        if (GameState.instanse.nos >0)
        {
            GetComponent<Image>().color = normal;
        }
        else
        {
            GetComponent<Image>().color = highlight;
        }
	}
}
