/*
 * A placeable TextMeshPro text element for numbers, whose color mode, color, font and size are
 * kept as fields and applied to the text mesh. Setters change one field and re-apply the color.
 * Size is measured from the mesh bounds a moment later through Invoke, and that measurement then
 * scales a status object and the box collider. The measured width and height feed the price from
 * the pricing table. All fields round-trip through GetJSON and LoadFromJSON, and loading finishes
 * with a delayed Refresh.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using TMPro;

public class NumberTextElement2 : BaseElement
{
    public QuarolinNumberManager quarolinNumberManager;

    /// <summary>
    /// Fetched in Start and also lazily in several setters, because setters can run before Start.
    /// </summary>
    TMPro.TextMeshPro textMeshPro;

    public string text;
    public string font;
    /// <summary>
    /// Selects how the text is colored and priced: gray for stainless steel, or a color looked up
    /// in RALManager by code for painted and custom.
    /// </summary>
    public enum ColorType { STAINLESS_STEEL, PAINTED, CUSTOM };
    public ColorType colorType = ColorType.PAINTED;
    public float fontSize;
    public string customColor;
    public string paintedColor;

    public Material stainlessSteelMaterial;

    public RALManager ralManager;
    public Material customlMaterial;
    public Material customlMaterialRandom;

    /// <summary>
    /// fonts and fontAssets are parallel arrays: the name at index i in fonts selects the asset at
    /// the same index.
    /// </summary>
    public string[] paintedColors;
    public string[] fonts;
    public TMP_FontAsset[] fontAssets;


    /// <summary>
    /// Measured size, set by RefreshSize as the mesh bounds times 10.
    /// </summary>
    public float width;
    public float height;

    public bool isDragable;
    public bool dragging;

    public Transform status;

    public BoxCollider boxColider;

    // Use this for initialization
    void Start()
    {
        textMeshPro = GetComponent<TMPro.TextMeshPro>();

    }

    public void UpdateNumerText()
    {
        if (colorType == ColorType.STAINLESS_STEEL) {
            SetStainlessSteelColor();
        }
        else if (colorType == ColorType.PAINTED)
        {
            SetPaintedColor(paintedColor);
        }
        else if (colorType == ColorType.CUSTOM)
        {
            SetCustomColor(customColor);
        }

        // Bounds are read after 0.1 s, which gives TextMeshPro time to rebuild the mesh for the
        // new text or size.
        Invoke("RefreshSize", 0.1f);
    }

    public void RefreshSize()
    {
        // Example: bounds of 0.35 by 0.12 give width 3.5 and height 1.2, a status scale of 0.035
        // by 0.012, and a collider of 0.35 by 0.12 by 0.5.
        float x = Mathf.Abs(textMeshPro.bounds.min.x - textMeshPro.bounds.max.x);
        float y = Mathf.Abs(textMeshPro.bounds.min.y - textMeshPro.bounds.max.y);

        width = x * 10;
        height = y * 10;

        print("width= "+width);
        print("height= " + height);

        print("x max= " + x);
        print("y max= " + y);

        status.transform.localScale = new Vector3(x / 10.0f, 1, y / 10.0f);
        boxColider.size = new Vector3(x, y, 0.5f);
    }

    /// <summary>
    /// Points the Dragable component at the number editor's manager, delete bar and grid, so it can
    /// use them while the element is moved.
    /// </summary>
    public void SetQuarolinNumberManager(QuarolinNumberManager quarolinNumberManager) {
        this.quarolinNumberManager = quarolinNumberManager;
        if (dragable == null) {
            dragable = this.GetComponent<Dragable>();
        }
        dragable.quarolinPanelManager = quarolinNumberManager;
        dragable.deleteBar = quarolinNumberManager.deleteBar;
        dragable.grid = quarolinNumberManager.grid;
    }

    public void SetText(string text) {
        if (textMeshPro == null) {
            textMeshPro = GetComponent<TMPro.TextMeshPro>();
        }
        this.text = text;
        textMeshPro.text = text;
        UpdateNumerText();
    }

    public void SetTextSize(float fontSize) {
        textMeshPro = GetComponent<TMPro.TextMeshPro>();
        this.fontSize = fontSize;
        textMeshPro.fontSize = fontSize;
        UpdateNumerText();
    }

    public void SetCustomColor(string colorString) {
        customColor = colorString;
        // Color.clear is treated as an unknown code and replaced by white.
        if (ralManager.GetColor(colorString) != Color.clear)
        {
            textMeshPro.color = ralManager.GetColor(colorString);
        }
        else {
            textMeshPro.color = Color.white;
        }
    }

    public void SetPaintedColor(string colorString)
    {
        paintedColor = colorString;
        if (textMeshPro == null)
        {
            textMeshPro = GetComponent<TMPro.TextMeshPro>();
        }
        if (ralManager.GetColor(colorString) != Color.clear)
        {
            textMeshPro.color = ralManager.GetColor(colorString);
        }
        else {
            textMeshPro.color = Color.white;
        }

    }

    /// <summary>
    /// Only records the mode; the color is applied on the next UpdateNumerText or Refresh.
    /// </summary>
    public void SetColorType(ColorType type) {
        colorType = type;
    }

    public void SetStainlessSteelColor()
    {
        if (textMeshPro == null) {
            textMeshPro = GetComponent<TMPro.TextMeshPro>();
        }
        textMeshPro.color = Color.gray;
    }

    public void setFont(string fontStr)
    {
        font = fontStr;
        // A name that is not in fonts leaves the current font asset in place but is still stored
        // in font.
        for (int i=0; i< fonts.Length; i++)
        {
            if (fonts[i] == fontStr)
            {
                textMeshPro.font = fontAssets[i];
                break;
            }
        }

    }

    public void CenterTop()
    {
        // Moves in world space to y = 2 and z = 0, keeping x.
        transform.position = new Vector3(transform.position.x, 2, 0);
    }

    public override int GetPrice()
    {
        // The price is the base product price plus, per color mode, a per-area rate times width
        // times height; painted and custom also add a fixed charge.
        pricing = new Pricing();
        float price = pricing.GetProductPrice("text_quarolin_number");

        // Width and height are truncated before multiplying: 3.5 by 1.2 gives 3 × 1 = 3 area
        // units, and a size under 1 in either direction gives 0.
        float square = (int)width * (int)height;

        if (colorType == ColorType.PAINTED)
        {
            price += square * pricing.GetProductPriceAttributeSimpleFromGroup("text_quarolin_number", "price_for_material_type", "painted");
            price += pricing.GetProductPriceAttributeSimpleFromGroup("text_quarolin_number", "price_for_material_type", "painted_constant");
        }
        else if (colorType == ColorType.CUSTOM)
        {
            price += square * pricing.GetProductPriceAttributeSimpleFromGroup("text_quarolin_number", "price_for_material_type", "custom");
            price += pricing.GetProductPriceAttributeSimpleFromGroup("text_quarolin_number", "price_for_material_type", "custom_constant");
        }
        else if (colorType == ColorType.STAINLESS_STEEL)
        {
            price += square * pricing.GetProductPriceAttributeSimpleFromGroup("text_quarolin_number", "price_for_material_type", "stainless_steel");
        }


        // The total is truncated to an int, dropping any fraction.
        return (int)price;
    }

    public override JSONObject GetJSON()
    {
        JSONObject json = base.GetJSON();
        json.AddField("text", text);
        json.AddField("font", font);
        // The color mode is saved as its enum index: 0 for stainless steel, 1 for painted, 2 for
        // custom.
        json.AddField("colorType", (int)colorType);
        json.AddField("paintedColor", paintedColor);
        json.AddField("customColor", customColor);
        json.AddField("fontSize", fontSize);
        return json;
    }

    public override void LoadFromJSON(JSONObject json)
    {
        base.LoadFromJSON(json);

        // As in the base class, each field loads in its own try block, so a missing field keeps
        // its current value.
        try
        {
            this.text = json["text"].str;
        }
        catch
        {

        }

        try
        {
            this.font = json["font"].str;
        }
        catch
        {

        }
        try
        {
            this.colorType = (ColorType)json["colorType"].i;
        }
        catch
        {

        }
        try
        {
            this.paintedColor = json["paintedColor"].str;
        }
        catch
        {

        }

        try
        {
            this.customColor = json["customColor"].str;
        }
        catch
        {

        }
        try
        {
            this.fontSize = json["fontSize"].f;
        }
        catch
        {

        }
        // Fields are only stored here; Refresh applies them to the text mesh after 0.1 s.
        Invoke("Refresh", 0.1f);
    }

    /// <summary>
    /// Re-applies the stored text, font, size and color in that order, then schedules measurement.
    /// SetText and SetTextSize each also apply the color and schedule a size refresh, so the color
    /// is set several times.
    /// </summary>
    public void Refresh() {
        SetText(text);
        setFont(font);
        SetTextSize(fontSize);
        SetColorType(colorType);
        if (colorType == ColorType.STAINLESS_STEEL) {
            SetStainlessSteelColor();
        }
        else if (colorType == ColorType.PAINTED)
        {
            SetPaintedColor(paintedColor);
        }
        else if (colorType == ColorType.CUSTOM)
        {
            SetCustomColor(customColor);
        }
        Invoke("RefreshSize", 0.1f);

    }

    public override string GetElementName()
    {
        return base.GetElementName() + " (" + text + ")";
    }

    public override bool IsCorrect()
    {
        if (dragable == null)
        {
            dragable = GetComponent<Dragable>();
        }
        return dragable.correct;
    }

    public override string GetDescription()
    {
        string description = string.Empty;
        description += elementName + "\n";
        // Positions are shown times 100 and labelled cm, while width and height are printed as
        // measured.
        description += "X=" + GetX()*100 + " cm\n";
        description += "y=" + GetY()*100 + " cm\n";
        description += "Width=" + width + " cm\n";
        description += "Height=" + height + " cm\n";
        description += "Size=" + fontSize + "\n";
        description += "Font=" + font + "\n";
        description += "Text=" + text + "\n";
        description += "Color type=" + colorType.ToString() + "\n";
        
        if (colorType == ColorType.PAINTED)
        {
            description += "Painting color=" + paintedColor + "\n";
        }
        if (colorType == ColorType.CUSTOM)
        {
            description += "Custom color=" + customColor + "\n";
        }
        return description;
    }

}
