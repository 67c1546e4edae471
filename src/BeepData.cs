/*
 * Editor-created asset holding a list of beep audio clips.
 */
using UnityEngine;


[CreateAssetMenu(fileName = "BeePdata", menuName = "CALVIRIO/BeepData")]


public class BeepData : ScriptableObject
{
    public AudioClip[] beeps;
}
