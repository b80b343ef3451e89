/*
 * Text element drawn with TextMeshPro. It stores the text, font, size, backlight and color choices
 * and applies them to the TextMeshPro component. Every frame it measures the rendered text into
 * width, height and the box collider, and it prices itself from that area. LoadFromJSON restores
 * the fields and calls Refresh, which applies either the backlight color or the paint color,
 * depending on the backlight setting.
 */
using TMPro;
using UnityEngine;

public class NumberNewTextElement : BaseElement
{
    QuarolinNumberManager quarolinNumberManager;

    public float width;
    public float height;

    public string text;
    public string font;

    public Backlight backlight;

    public enum Backlight
    {
        NO_BACKLIGHT,
        BACKLIGHT
    }

    public BacklightType backlightType;

    public enum BacklightType
    {
        COLD,
        WARM
    }

    public float fontSize;

    public ColorType colorType;

    /// <summary>
    /// The stored int follows this order: 0 PAINTED, 1 CUSTOM, 2 STAINLESS_STEEL. This differs from
    /// the order of the ColorType enums in the other element classes.
    /// </summary>
    public enum ColorType 
    {
        PAINTED,
        CUSTOM,
        STAINLESS_STEEL
    }

    public string customColor;
    public string paintedColor;

    public RALManager ralManager;

    public Material customlMaterial;
    public Material customlMaterialRandom;

    public string[] paintedColors;

    public string[] fonts;
    public TMP_FontAsset[] fontAssets;

    public Transform status;

    public BoxCollider boxColider;
    public TextMeshPro textMeshPro;

    public void SetQuarolinNumberManager(QuarolinNumberManager quarolinNumberManager)
    {
        this.quarolinNumberManager = quarolinNumberManager;
        // Dragable is fetched here if not yet set, so the manager can be wired in before Start has
        // run.
        if (dragable == null)
        {
            dragable = GetComponent<Dragable>();
        }

        dragable.quarolinPanelManager = quarolinNumberManager;
    }

    // Start is called before the first frame update
    void Start()
    {
        elementType = BaseElement.TEXT;

        textMeshPro = GetComponent<TextMeshPro>();
    }

    // Update is called once per frame
    void Update()
    {
        
        // Width and height are twice the maximum bound, which equals the full extent only when the
        // text is centered on the local origin. With maxX 0.75 the width is 0.75×2×10 = 15 and the
        // collider is 1.5 wide; the collider keeps a fixed depth of 0.5.
        float maxX = textMeshPro.textInfo.textComponent.bounds.max.x;
        float maxY = textMeshPro.textInfo.textComponent.bounds.max.y;

        width = (maxX * 2.0f) *  10.0f;
        height = (maxY * 2.0f) * 10.0f;
        

        boxColider.size = new Vector3(maxX * 2.0f, maxY * 2.0f, 0.5f);   
    }

    public void SetText(string text)
    {
        this.text = text;

        // The component may not be cached yet when this runs before Start.
        if(textMeshPro == null)
        {
            textMeshPro = GetComponent<TextMeshPro>();
        }
        textMeshPro.text = text;
    }

    public void setFontSize(float fontSize)
    {
        this.fontSize = fontSize;
        textMeshPro.fontSize = fontSize;
    }

    public void setFont(string fontStr)
    {
        this.font = fontStr;
        // fonts and fontAssets are parallel arrays matched by index. A name not in fonts is still
        // stored but leaves the current font asset in place.
        for (int i = 0; i < fonts.Length; i++)
        {
            if(fonts[i] == fontStr)
            {
                textMeshPro.font = fontAssets[i];
                break;
            }
        }
    }

    public void SetPaintedColor(string colorString)
    {
        this.paintedColor = colorString;

        textMeshPro.color = ralManager.GetColor(colorString);

            
    }

    public void SetCustomColor(string colorString)
    {
        this.customColor = colorString;

        // Color.clear from ralManager marks an unknown color name, which falls back to white.
        if (ralManager.GetColor(colorString) != Color.clear)
        {

            textMeshPro.color = ralManager.GetColor(colorString);
        }
        else
        {
            textMeshPro.color = Color.white;
        }
    }

    /// <summary>
    /// SetColorType and SetBacklight only store the choice; the visible color changes through the
    /// color and backlight-type setters.
    /// </summary>
    public void SetColorType(ColorType type)
    {
        this.colorType = type;

    }

    public void SetBacklight(Backlight backlight)
    {
        this.backlight = backlight;

    }

    public void SetBacklightType(BacklightType backlightType)
    {
        this.backlightType = backlightType;

        // Either choice replaces the text color, so a backlight overrides any paint color set
        // before.
        if(backlightType == BacklightType.COLD)
        {
            textMeshPro.color = new Color32(255, 255, 255, 255);
        }else if(backlightType == BacklightType.WARM)
        {
            textMeshPro.color = new Color32(240, 237, 225, 255);
        }


    }

    public void SetStainlessSteelColor()
    {

    }

    public void SetTextSize(float size)
    {
        this.fontSize = size;
        textMeshPro.fontSize = size;

        GetJSON();
    }

    public override int GetPrice()
    {
        pricing = new Pricing();
        float price = pricing.GetProductPrice("text");
        // The area uses truncated width and height: 15.9 by 4.2 gives 15 × 4 = 60, which is then
        // multiplied by the per-area rate. With a backlight the rate is the same whatever
        // colorType holds. Without one, only PAINTED and CUSTOM add to the base price.
        float size = (int)width * (int)height;

        //BACKLIGHT
        if (backlight == Backlight.BACKLIGHT)
        {
            price += size * pricing.GetProductPriceAttributeSimpleFromGroup("text", "price_for_material_type", "backlight");
        }
        else if (backlight == Backlight.NO_BACKLIGHT)
        {
            if (colorType == ColorType.PAINTED) // painted
            {
                price += size * pricing.GetProductPriceAttributeSimpleFromGroup("text", "price_for_material_type", "painted");
            }
            else if (colorType == ColorType.CUSTOM) // custom
            {
                price += size * pricing.GetProductPriceAttributeSimpleFromGroup("text", "price_for_material_type", "custom");
            }
        }

        return (int)price;
    }

    public override JSONObject GetJSON()
    {
        JSONObject jsonElement = base.GetJSON();
        jsonElement.AddField("text", this.text);
        jsonElement.AddField("font", this.font);
        jsonElement.AddField("backlight", (int)this.backlight);
        jsonElement.AddField("backlightType", (int)this.backlightType);
        jsonElement.AddField("colorType", (int)this.colorType);
        jsonElement.AddField("paintedColor", this.paintedColor);
        jsonElement.AddField("customColor", this.customColor);
        jsonElement.AddField("fontSize", this.fontSize);
        return jsonElement;
    }

    public override void LoadFromJSON(JSONObject json)
    {
        base.LoadFromJSON(json);
        // Each field has its own try block, so a field that throws keeps its current value and the
        // others still load.
        try
        {
            this.text = json["text"].str;
        }
        catch { }
        try
        {
            this.font = json["font"].str;
        }
        catch { }
        try
        {
            this.backlight = (Backlight)json["backlight"].i;
        }
        catch { }
        try
        {
            this.backlightType = (BacklightType)json["backlightType"].i;
        }
        catch { }
        try
        {
            this.colorType = (ColorType)json["colorType"].i;
        }
        catch { }
        try
        {
            this.paintedColor = json["paintedColor"].str;
        }
        catch { }
        try
        {
            this.customColor = json["customColor"].str;
        }
        catch { }
        try
        {
            this.fontSize = json["fontSize"].f;
        }
        catch { }

        Refresh();
    }

    public void Refresh()
    {
        // The component is looked up again so Refresh does not rely on Start having run.
        textMeshPro = GetComponent<TextMeshPro>();
        Debug.Log("Text mesh=" + textMeshPro);

        SetText(text);
        setFont(font);
        setFontSize(fontSize);

        SetBacklight(backlight);
        // Only one color source is applied: the paint color when there is no backlight, the
        // backlight color otherwise.
        if (this.backlight == Backlight.NO_BACKLIGHT)
        {
            SetColorType(this.colorType);
            if (this.colorType == ColorType.PAINTED) // painted
            {
                SetPaintedColor(paintedColor);
            }
            else if (colorType == ColorType.CUSTOM) // custom
            {
                SetCustomColor(customColor);
            }
        }
        else if (this.backlight == Backlight.BACKLIGHT)
        {
            SetBacklightType(this.backlightType);
        }
    }

    public bool isDragging()
    {
        return dragable.dragging;
    }

    public override string GetElementName()
    {
        return base.GetElementName() + " (" + this.text + ")";
    }

    public override bool IsCorrect()
    {
        // Dragable is looked up on demand if it has not been assigned yet.
        if(dragable == null)
        {
            dragable = GetComponent<Dragable>();
        }
        return dragable.correct;
    }

    public override string GetDescription()
    {
        string description = string.Empty + elementName;
        return description;
    }
}
