/*
 * Editor-created asset describing a character: name, picture, story text and car object.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Charecter", menuName = "CALVIRIO/Charecter")]   

public class Charecter : ScriptableObject
{
    public new string name;
    public Sprite image;
    public string story;
    public GameObject car;
    
}
