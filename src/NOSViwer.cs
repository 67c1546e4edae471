using UnityEngine;
using UnityEngine.UI;

public class NOSViwer : MonoBehaviour
{
    public Image fill;

    // Update is called once per frame
    void Update()
    {
        // Fraction of boost left, from 0 to 1. maxNos must not be zero.
        fill.fillAmount = GameState.instanse.nos / GameState.instanse.maxNos;
    }
}
