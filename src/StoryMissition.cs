/*
 * Editor-created asset describing a story mission: its kind, the player's car and the AI cars.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Dialog", menuName = "CALVIRIO/Missition")]
public class StoryMissition : ScriptableObject
{
    public enum StoryType{drive, police, race}
    public StoryType type;
  
    public GameObject playerCar;
    public GameObject[] aiCars;
}
