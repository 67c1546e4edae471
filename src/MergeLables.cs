using UnityEngine;

public class MergeLables : MonoBehaviour
{
    // Start is called before the first frame update
    public Texture2D tex1;
    public Texture2D tex2;
    public Renderer test;

    void Start()
    {
        test.material.mainTexture = AddWatermark(tex1, tex2);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Blends the watermark over the top rows of the background, in place, using the watermark's
    /// alpha, over the watermark's width from the left edge. The background must be readable, and
    /// the background itself is returned modified.
    /// </summary>
    public Texture2D AddWatermark(Texture2D background, Texture2D watermark)
    {
        int xOffs = 0;
        // Pins the watermark to the top edge. For example, heights 256 and 64 give rows 192 to
        // 255.
        int yOffs = background.height - watermark.height;

        for (int x = xOffs; x < background.width && x < xOffs + watermark.width; x++)
            for (int y = yOffs; y < background.height; y++)
            {
                Color bgColor = background.GetPixel(x, y);
                Color wmColor = watermark.GetPixel(x - xOffs, y - yOffs);

                Color final_color = Color.Lerp(bgColor, wmColor, wmColor.a);

                background.SetPixel(x, y, final_color);
            }

        background.Apply();
        return background;
    }

    /// <summary>
    /// Adds the colours per pixel, so both textures must have the same pixel count. Sums above 1
    /// are clamped when written to the texture.
    /// </summary>
    private void Merge() {
        Texture2D result = new Texture2D(tex1.width, tex1.height);
        Color[] t1 = tex1.GetPixels();
        Color[] t2 = tex2.GetPixels();
        for (int i = 0; i < t1.Length; i++) {
            t1[i] += t2[i];
        }
        result.SetPixels(t1);
        result.Apply();
        test.material.mainTexture = result;
    }
}
