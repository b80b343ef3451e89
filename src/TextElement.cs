/*
 * A placeable text element drawn with TextMeshPro. Its public fields hold the text, font, size,
 * backlight and colour settings, and the setters copy each one onto the TextMeshPro component.
 * Update measures the rendered bounds every frame to derive width and height, which GetPrice and
 * GetDescription then use. LoadFromJSON reads the saved fields and then calls Refresh, which
 * reapplies everything in a fixed order; GetJSON writes the same keys. Painted and custom colours
 * come from RALManager, and backlit text uses fixed cold or warm whites.
 */
using UnityEngine;

using TMPro;

public class TextElement : BaseElement
{
    /// <summary>
    /// GetJSON stores these enums as ints and LoadFromJSON casts them back, so reordering their
    /// members changes the meaning of saved data.
    /// </summary>
    public enum Backlight {NO_BACKLIGHT, BACKLIGHT}
    public enum BacklightType { COLD, WARM}
    public enum ColorType { PAINTED, CUSTOM }

    public float width;
    public float height;

    public string text;
    public string font;

    public Backlight backlight;
    public BacklightType backlightType;
    public float fontSize;
    public ColorType colorType;
    public string customColor;
    public string paintedColor;

    public RALManager ralManager;

    public Material customlMaterial;
    public Material customlMaterialRandom;

    /// <summary>
    /// Parallel to fontAssets: setFont takes the index of a name in fonts and uses the asset at
    /// that same index.
    /// </summary>
    public string[] paintedColors;
    public string[] fonts;
    public TMP_FontAsset[] fontAssets;

    public Transform status;
    public BoxCollider boxColider;

    public TextMeshPro textMeshPro;

    // Start is called before the first frame update
    void Start()
    {
        this.elementType = BaseElement.TEXT;

        textMeshPro = GetComponent<TextMeshPro>();
    }

    // Update is called once per frame
    void Update()
    {
        // Size is read from the max corner of the text bounds only, not from the bounds' full
        // extent.
        Bounds b = textMeshPro.textInfo.textComponent.bounds;
        // Max Corner (Right, Top, Front)
        float x = b.max.x;

       float y = textMeshPro.textInfo.textComponent.bounds.max.y;

       // The factor 20 gives the centimetre figures that GetPrice and GetDescription use; example:
       // max x of 2.1 gives width 42.
       width = x*20;
       height = y*20;

        if(status != null) {
            // status is optional; its scale follows the text at x/5 and y/5, e.g. 0.42 for max x
            // of 2.1.
            status.localScale = new Vector3(x/5, 1f, y /5);
        }

        // The collider spans twice the max corner, e.g. 4.2 wide for max x of 2.1, with a fixed
        // depth of 0.5.
        boxColider.size = new Vector3(x*2, y*2, 0.5f);
    }
   
    public void setText(string text)
    {
        this.text = text;
        textMeshPro.text = text;
    }

    public void setFontSize(float fontSize)
    {
        this.fontSize = fontSize;
        textMeshPro.fontSize = fontSize;
    }

    public void setFont(string fontStr)
    {
        font = fontStr;

        // If the name is not found, font is still stored but the TextMeshPro font stays unchanged.
        for (int i = 0; i < fonts.Length; i++)
        {
            if (fonts[i] == fontStr)
            {
                textMeshPro.font = fontAssets[i];
                break;
            }

        }

    }

    public void SetPaintedColor(string colorString) {
        paintedColor = colorString;
        print("SetPaintedColor " + colorString);

        // Fetched here in case this runs before Start has assigned textMeshPro.
        if (textMeshPro == null) {
            textMeshPro = GetComponent<TextMeshPro>();
        }

        textMeshPro.color = ralManager.GetColor(colorString);
    }

    public void SetCustomColor(string colorString) {
        customColor = colorString;
        // A Color.clear result is replaced by white, so this path never makes the text fully
        // transparent.
        if (ralManager.GetColor(colorString) != Color.clear)
        {
           textMeshPro.color = ralManager.GetColor(colorString);
        }
        else
        {
            textMeshPro.color = Color.white;
        }
    }

    public void SetColorType(ColorType type) {
        colorType = type;
    }

    public void SetBacklight(Backlight backlight) {
        this.backlight = backlight;
    }

    public void SetBacklightType(BacklightType backlightType) {
        this.backlightType = backlightType;

        // With backlight on, the colour is fixed: cold is pure white and warm is a slightly
        // off-white tint.
        if (backlightType == BacklightType.COLD)
        {
            textMeshPro.color = new Color32(255, 255, 255, 255);
        }
        else if (backlightType == BacklightType.WARM)
        {
            textMeshPro.color = new Color32(240, 237, 225, 255);
        }
    }


    public void SetTextSize(float size){

        fontSize = size;
        textMeshPro.fontSize = size;
        GetJSON();
    }

    public override int GetPrice() {
        pricing = new Pricing();
        float productPrice = pricing.GetProductPrice("text");
        // Width and height are truncated to whole centimetres before multiplying; example: 42.7 x
        // 10.2 gives 420.
        float cmSquared = (int)width * (int)height;
        // Backlit text pays only the area rate; unlit text pays an area rate plus a fixed charge
        // chosen by colour type.
        if (backlight == Backlight.BACKLIGHT) {
            productPrice += cmSquared * pricing.GetProductPriceAttributeSimpleFromGroup("text", "price_for_material_type", "backlight");
        } else if (backlight == Backlight.NO_BACKLIGHT) {
            if (colorType == ColorType.PAINTED) {
                productPrice += cmSquared * pricing.GetProductPriceAttributeSimpleFromGroup("text", "price_for_material_type", "painted");
                productPrice += pricing.GetProductPriceAttributeSimpleFromGroup("text", "price_for_material_type", "painted_constant");
            } else if (colorType == ColorType.CUSTOM) {
                productPrice += cmSquared * pricing.GetProductPriceAttributeSimpleFromGroup("text", "price_for_material_type", "custom");
                productPrice += pricing.GetProductPriceAttributeSimpleFromGroup("text", "price_for_material_type", "custom_constant");
            }
        }
        // The total is truncated to an int, not rounded.
        return (int)productPrice;
    }

    public override JSONObject GetJSON() {
        JSONObject ret = base.GetJSON();
        ret.AddField("text", text);
        ret.AddField("font", font);
        ret.AddField("backlight", (int)backlight);
        ret.AddField("backlightType", (int)backlightType);
        ret.AddField("colorType", (int)colorType);
        ret.AddField("paintedColor", paintedColor);
        ret.AddField("customColor", customColor);
        ret.AddField("fontSize", fontSize);
        return ret;
    }

    public override void LoadFromJSON(JSONObject json) {
        base.LoadFromJSON(json);
        // Each field is read in its own try, so an exception for one key leaves that field at its
        // current value and the others still load.
        try {
            this.text = json["text"].str;
        } catch {
        }

        try {
            this.font = json["font"].str;
        }
        catch {
        }

        try {
            this.backlight = (Backlight)json["backlight"].i;
        } catch {
        }

        try {
            this.backlightType = (BacklightType)json["backlightType"].i;
        } catch {
        }

        try {
            this.colorType = (ColorType)json["colorType"].i;
        } catch {
        }

        try {
            this.paintedColor = json["paintedColor"].str;
        }
        catch {
        }

        try {
            this.customColor = json["customColor"].str;
        } catch {
        }

        try {
            this.fontSize = json["fontSize"].f;
        }
        catch
        {
        }

        // Pushes every loaded value onto the TextMeshPro component.
        Refresh();
    }

    public void Refresh() {
        // Fetched on every call, so Refresh works even when called before Start.
        textMeshPro = GetComponent<TextMeshPro>();
        print("Text mesh=" + textMeshPro);

        setText(text);
        setFont(font);
        setFontSize(fontSize);

        // Colour is applied only for the active mode: the painted or custom colour when unlit, the
        // backlight white when lit, so the final colour matches the stored state.
        SetBacklight(backlight);
        if (backlight == Backlight.NO_BACKLIGHT) {
            SetColorType(colorType);
            if (colorType == ColorType.PAINTED) {
                SetPaintedColor(paintedColor);
            } else if (colorType == ColorType.CUSTOM) {
                SetCustomColor(customColor);
            }
        } else if (backlight == Backlight.BACKLIGHT) {
            SetBacklightType(backlightType);
        }
    }

    public override string GetElementName() {
        return base.GetElementName() + " (" + text + ")";
    }

    public override bool IsCorrect() {
        // Correctness comes from the Dragable component on the same object, which is fetched once
        // and cached in dragable.
        if (dragable == null) {
            dragable = this.GetComponent<Dragable>();
        }
        return dragable.correct;
    }

    public override string GetDescription() {
        string description = string.Empty;
				description += this.elementName + "\n";
				// Position is multiplied by 10 for display in cm, while width and height are
				// already in cm from Update.
				description += "X=" + (this.GetX()*10) + " cm" + "\n";
				description += "y=" + (this.GetY()*10) + " cm" + "\n";
        description += "Width=" + width + " cm" + "\n";
        description += "Height=" + height + " cm" + "\n";

        description += "Size=" + fontSize + "\n";
        description += "Font=" + font + "\n";
        description += "Text=" + text + "\n";
        description += "Backlight=" + backlight.ToString() + "\n";
        if (backlight == Backlight.BACKLIGHT) {
            description += "Backlight type=" + backlightType.ToString() + "\n";
        }
        description += "Color type=" + colorType.ToString() + "\n";
        if (colorType == ColorType.PAINTED) {
            description += "Painting color=" + paintedColor + "\n";
        }
        if (colorType == ColorType.CUSTOM) {
            description += "Custom color=" + customColor + "\n";
        }
        return description;
    }
}
