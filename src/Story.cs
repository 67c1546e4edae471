/*
 * Data asset holding an id, a Dialog array, a StoryMissition and three integer settings.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Stroy", menuName = "ILP/Story")]
public class Story : ScriptableObject
{
    public int id;
    public Dialog[] dialogs;
    public StoryMissition missition;
    public int rewardType;
    public int choises;
    public int carClass;
}
