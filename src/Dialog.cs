/*
 * Data asset pairing a Charecter with dialog text and a sprite.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Dialog", menuName = "ILP/Dialog")]
public class Dialog : ScriptableObject
{
    public Charecter charecter;
    public string dialog;
    public Sprite image;
}
