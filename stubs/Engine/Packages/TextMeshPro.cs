// Stand-in for TextMeshPro (TMPro): the text, its font and colour, and bounds that grow with the
// text's length and the font size (centred on the object, 0.6 em a letter, 1 em = fontSize / 10).
using UnityEngine;

namespace TMPro
{
    public class TMP_FontAsset : Object { }

    public class TMP_TextInfo
    {
        public TMP_Text textComponent;
    }

    public class TMP_Text : MonoBehaviour
    {
        public string text = "";
        public float fontSize = 10;
        public TMP_FontAsset font;
        public Color color = Color.white;

        public TMP_TextInfo textInfo => new TMP_TextInfo { textComponent = this };

        public Bounds bounds
        {
            get
            {
                if (string.IsNullOrEmpty(text)) return new Bounds(Vector3.zero, Vector3.zero);
                float em = fontSize / 10f;
                return new Bounds(Vector3.zero, new Vector3(text.Length * 0.6f * em, em, 0));
            }
        }
    }

    public class TextMeshPro : TMP_Text { }
}
