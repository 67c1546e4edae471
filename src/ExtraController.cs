/*
 * Applies a car's saved look to its model: paint, metallic and gloss values on the body, window,
 * rims and add-on parts, plus plate text, label colour and texture, and ride height. ShowCar reads
 * a Car record and calls each setter in turn. Every colour setter parses an HTML colour string and
 * returns without changing anything if parsing fails. Spoilers, hoods and roofs are kept as
 * arrays, and after a successful call at most one of each is left active.
 */
using UnityEngine;
using UnityEngine.UI;
public class ExtraController : MonoBehaviour
{
    private CarViewController carView;
    public Text[] Plates;
    public GameObject[] spoilers;
    public GameObject[] Hoods;
    public GameObject[] Roofs;
    public Mesh[] Rims;
    public bool[] isLableColorAble;
    public GameObject[] RimsRenderer;
    public GameObject body;
    public GameObject window;
    public GameObject main;
    /// <summary>
    /// Local Y of main for a height value of 0.5; SetHeight offsets from here.
    /// </summary>
    public float basicHeight;
    // Start is called before the first frame update
    void Start()
    {
       Init();
    }
    void Init()
    {
        
        // The CarViewController is looked up two levels up the hierarchy, so this object must sit
        // as a grandchild of the car view.
        carView = transform.parent.parent.GetComponent<CarViewController>();
    }
    /// <summary>
    /// Shows a car's whole saved look, in the garage and on the player's car in a game.
    /// </summary>
    public void ShowCar(Car car)
    {
        SetBody(car.bodyColor, car.bodyMetalic, car.bodySmooth);
        SetLableColor(car.lableColor, car.lableMetalic, car.lableSmooth);
        SetLableTexture(car.lableId);
        SetWindow(car.windowColor, car.windowMetalic);
        SetPlateText(car.plateText);
        SetRimsColor(car.rimId, car.rimColor, car.rimMetalic, car.rimSmooth);
        // Spoiler, hood and roof take their own colour but reuse the body's metallic and
        // smoothness values.
        SetSpoiler(car.SpoilerId, car.SpoilerColor, car.bodyMetalic, car.bodySmooth);
        SetHood(car.hoodId, car.hoodColor, car.bodyMetalic, car.bodySmooth);
        SetRoof(car.roofId, car.roofColor, car.bodyMetalic, car.bodySmooth);
        SetHeight(car.Height);
    }
    public void SetRimsColor(int id, string rimColor, float rimMetalic, float rimSmooth)
    {
        Color c;
        if (!ColorUtility.TryParseHtmlString(rimColor, out c))
        {
            return;
        }
        // All rim renderers get the same mesh and material values. Unlike the add-on parts, id
        // indexes Rims directly from zero, so it must be below Rims.Length.
        for (int i = 0; i < RimsRenderer.Length; i++)
        {
            RimsRenderer[i].GetComponent<MeshFilter>().mesh = Rims[id];
            // _Color, _Metallic and _Glossiness are the Standard shader's albedo, metallic and
            // smoothness properties. Reading Renderer.material gives each renderer its own
            // material instance, so other objects sharing the asset are unaffected.
            RimsRenderer[i].GetComponent<Renderer>().material.SetColor("_Color", c);
            RimsRenderer[i].GetComponent<Renderer>().material.SetFloat("_Metallic", rimMetalic);
            RimsRenderer[i].GetComponent<Renderer>().material.SetFloat("_Glossiness", rimSmooth);
        }
    }
    public void SetPlateText(string text)
    {
        for (int i = 0; i < Plates.Length; i++)
        {
            Plates[i].text = text;
        }
    }
    public void SetPlateTextColor(string color)
    {
        Color c;
        if (!ColorUtility.TryParseHtmlString(color, out c))
        {
            return;
        }
        for (int i = 0; i < Plates.Length; i++)
        {
            Plates[i].color = c;
        }
    }
    public void SetSpoiler(int id, string color, float metalic, float smooth)
    {
        Color c;
        if (!ColorUtility.TryParseHtmlString(color, out c))
        {
            return;
        }
        for (int i = 0; i < spoilers.Length; i++)
        {
            spoilers[i].GetComponent<Renderer>().material.SetColor("_Color", c);
            spoilers[i].GetComponent<Renderer>().material.SetFloat("_Metallic", metalic);
            spoilers[i].GetComponent<Renderer>().material.SetFloat("_Glossiness", smooth);
            // id counts from one: id 3 activates spoilers[2] and hides the rest, and id 0 hides
            // every spoiler. Hidden spoilers are recoloured too, so a later switch needs no
            // repaint.
            spoilers[i].SetActive(i == id - 1);
        }
    }
    public void SetRoof(int id, string color, float metalic, float smooth)
    {
        Color c;
        if (!ColorUtility.TryParseHtmlString(color, out c))
        {
            return;
        }
        for (int i = 0; i < Roofs.Length; i++)
        {
            Roofs[i].GetComponent<Renderer>().material.SetColor("_Color", c);
            Roofs[i].GetComponent<Renderer>().material.SetFloat("_Metallic", metalic);
            Roofs[i].GetComponent<Renderer>().material.SetFloat("_Glossiness", smooth);
            // Same one-based selection as the spoilers.
            Roofs[i].SetActive(i == id - 1);
        }
    }
    public void SetHood(int id, string color, float metalic, float smooth)
    {
        Color c;
        if (!ColorUtility.TryParseHtmlString(color, out c))
        {
            return;
        }
        for (int i = 0; i < Hoods.Length; i++)
        {
            Hoods[i].GetComponent<Renderer>().material.SetColor("_Color", c);
            Hoods[i].GetComponent<Renderer>().material.SetFloat("_Metallic", metalic);
            Hoods[i].GetComponent<Renderer>().material.SetFloat("_Glossiness", smooth);
            // Same one-based selection as the spoilers.
            Hoods[i].SetActive(i == id - 1);
        }
    }
    public void SetWindow(string color, float metalic)
    {
        // Only the first seven characters, a #RRGGBB colour, are kept, and the alpha is forced to
        // 00. For example, "#3366CCFF" becomes "#3366CC00". The input must have at least seven
        // characters, and smoothness is not set here.
        string useColor = color.Substring(0, 7) + "00";
        Color c;
        if (!ColorUtility.TryParseHtmlString(useColor, out c))
        {
            return;
        }
        window.GetComponent<Renderer>().material.SetColor("_Color",c);
        window.GetComponent<Renderer>().material.SetFloat("_Metallic",metalic);
    }
    public void SetBody(string color, float metalic, float smooth)
    {
        Color c;
        if (!ColorUtility.TryParseHtmlString(color, out c))
        {
            return;
        }
        body.GetComponent<Renderer>().material.SetColor("_Color", c);
        body.GetComponent<Renderer>().material.SetFloat("_Metallic", metalic);
        body.GetComponent<Renderer>().material.SetFloat("_Glossiness", smooth);
    }
    public void SetLableColor(string color, float metalic, float smooth)
    {
        Color c;
        if (!ColorUtility.TryParseHtmlString(color, out c))
        {
            return;
        }
        // The label colour lives in the body material's _Color2 slot and its texture in
        // _SecondaryTex, so the label and the paint share one material.
        body.GetComponent<Renderer>().material.SetColor("_Color2", c);
     }
    public void SetLableTexture(int id)
    {
        // id indexes the label textures held in GeneralData and must be in range.
        body.GetComponent<Renderer>().material.SetTexture("_SecondaryTex", GeneralData.Instance.lables[id]);
    }
    public void SetHeight(float value)
    {
        // Only local Y changes: value 0.5 gives basicHeight, 1 raises it by 0.06 and 0 lowers it
        // by 0.06.
        main.transform.localPosition = new Vector3(main.transform.localPosition.x, basicHeight + (value - 0.5f) * 0.12f, main.transform.localPosition.z);
    }
}
