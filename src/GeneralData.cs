/*
 * Shared asset holding label textures and horn clips. It is loaded from Resources under
 * "GeneralData" on first access and cached in a static field.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "GeneralData", menuName = "CALVIRIO/General Data")]
public class GeneralData : ScriptableObject
{
    public Texture2D[] lables;
    public AudioClip[] beeps;

    static GeneralData instance;
    public static GeneralData Instance {
        get {
            if(instance == null) {
                instance = Resources.Load("GeneralData") as GeneralData;
            }
            return instance;
        }
    }
}
