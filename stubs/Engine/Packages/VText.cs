// Stand-in for the VText 3D text asset: one child object a letter (with a Renderer), laid out left to
// right from the object's origin, 0.6 of the size wide and the size high.
using UnityEngine;

public class VTextInterface : MonoBehaviour
{
    public class Layout { public float Size = 1; }
    public class Parameter { public float Depth = 0.1f; public string Fontname = ""; }

    public Layout layout = new Layout();
    public Parameter parameter = new Parameter();
    string renderText = "";
    string built;
    float builtSize;

    public string RenderText
    {
        get => renderText;
        set { renderText = value ?? ""; Rebuild(); }
    }

    void Update() => Rebuild();

    void Rebuild()
    {
        if (built == renderText && builtSize == layout.Size) return;
        if (built != renderText)
        {
            for (int i = 0; i < transform.childCount; i++) Destroy(transform.GetChild(i).gameObject);
            for (int i = 0; i < renderText.Length; i++)
            {
                var letter = new GameObject(renderText[i].ToString());
                letter.AddComponent<Renderer>().material = new Material();
                letter.transform.SetParent(transform, false);
            }
        }
        // The letters are the last children; the ones before them are old letters waiting to be destroyed.
        for (int i = 0; i < renderText.Length; i++)
        {
            Transform t = transform.GetChild(transform.childCount - renderText.Length + i);
            t.localPosition = new Vector3((i + 0.5f) * 0.6f * layout.Size, 0.5f * layout.Size, 0);
            t.localScale = new Vector3(0.6f * layout.Size, layout.Size, parameter.Depth * layout.Size);
        }
        built = renderText;
        builtSize = layout.Size;
    }

    public Bounds GetBounds()
    {
        float w = renderText.Length * 0.6f * layout.Size, h = renderText.Length > 0 ? layout.Size : 0;
        return new Bounds(new Vector3(w / 2, h / 2, 0), new Vector3(w, h, 0));
    }
}
