/*
 * Text element built from per-letter child objects that VTextInterface creates. Each frame,
 * UpdateLetters gives every letter a BoxCollider and a LetterDragable tied to
 * quarolinNumberManager, reapplies the backlight or paint color, and schedules a size measurement
 * 0.1 s later. The setters store a field and push it into VTextInterface or the letters.
 * LoadFromJSON restores the fields and calls Refresh 0.1 s later, which replays the setters in
 * order. Centering is likewise delayed by 0.1 s and then moves the object by the measured text
 * bounds.
 */
using UnityEngine;

public class NumberTextElement : BaseElement
{

    public QuarolinNumberManager quarolinNumberManager;

    VTextInterface vText;

    //JSON Vars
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
    /// <summary>
    /// The stored int follows this order: 0 stainless steel, 1 painted, 2 custom. A new element
    /// starts as painted.
    /// </summary>
    public ColorType colorType = ColorType.PAINTED;

    public enum ColorType
    {
        STAINLESS_STEEL,
        PAINTED,
        CUSTOM
    }

    public string customColor;
    public string paintedColor;

    public Material stainlessSteelMaterial;

    public RALManager ralManager;

    public Material customlMaterial;
    public Material customlMaterialRandom;

    public string[] paintedColors;


    public string[] fonts;

    public float width;
    public float height;

    public bool isDragable;
    public bool dragging;

    // Start is called before the first frame update
    void Start()
    {
        // vText must be set before UpdateLetters runs, because the size measurement that
        // UpdateLetters schedules reads from it.
        vText = GetComponent<VTextInterface>();
        UpdateLetters();
    }

    public void Center()
    {
        // The move happens 0.1 s later, not during this call.
        Invoke("CenterObject", 0.1f); // 0.1 sec
    }

    private void CenterObject()
    {
        float minX = vText.GetBounds().min.x;
        float maxX = vText.GetBounds().max.x;

        // The object is shifted by the negative midpoint of the bounds, scaled by 10: bounds from
        // -0.2 to 0.6 give a midpoint of 0.2 and an x of -2. The whole world position is replaced,
        // so y and z become 0.
        float offsetX = -(((minX + maxX) / 2.0f) * 10.0f);
        transform.position = new Vector3(offsetX, 0, 0);
    }

    public void CenterTop()
    {
        Invoke("CenterTopObject", 0.1f); // 0.1 sec
    }

    private void CenterTopObject()
    {
        float minX = vText.GetBounds().min.x;
        float maxX = vText.GetBounds().max.x;

        float offsetX = -(((minX + maxX) / 2.0f) * 10.0f);
    }

    // Update is called once per frame
    void Update()
    {
        UpdateLetters();
    }

    void UpdateLetters()
    {
        // Components are added only to letters that lack them. Letters created after a text change
        // get fitted on a later call, and existing letters are left as they are.
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject letter = transform.GetChild(i).gameObject;

            if(letter.GetComponent<BoxCollider>() == null)
            {
                letter.AddComponent<BoxCollider>();
            }

            if (letter.GetComponent<LetterDragable>() == null)
            {
                var labelDragable = letter.AddComponent<LetterDragable>();
                labelDragable.quarolinNumberManager = quarolinNumberManager;
                labelDragable.deleteBar = quarolinNumberManager.deleteBar;
            }
        }

        // Colors are reapplied on every call, so letters that VTextInterface regenerates pick up
        // the current color.
        if(this.backlight == Backlight.BACKLIGHT)
        {
            SetBacklightType(this.backlightType);
        } else if(this.backlight == Backlight.NO_BACKLIGHT)
        {
            if(this.colorType == ColorType.PAINTED)
            {
                SetPaintedColor(paintedColor);
            } else if(this.colorType == ColorType.CUSTOM)
            {
                SetCustomColor(customColor);
            }
            
        }
        // Width and height are measured 0.1 s later. Since this runs every frame, a new
        // measurement is scheduled each frame.
        Invoke("RefreshSize", 0.1f);
    }

    void RefreshSize()
    {

        // Bounds extents are scaled by 100: an x range from -0.06 to 0.06 gives a width of 12.
        this.width = Mathf.Abs(vText.GetBounds().min.x - vText.GetBounds().max.x) * 100.0f;
        this.height = Mathf.Abs(vText.GetBounds().min.y - vText.GetBounds().max.y) * 100.0f;

    }

    public void SetText(string text)
    {
        this.text = text;

        vText.RenderText = text;
        UpdateLetters();
    }

    public void SetTextSize(float fontSize)
    {
        // vText is fetched again so this works even when called before Start.
        vText = GetComponent<VTextInterface>();
        this.fontSize = fontSize;

        // Depth is divided by the layout size, so Depth × Size stays 0.003: fontSize 5 gives Size
        // 0.05 and Depth 0.06.
        vText.layout.Size = fontSize / 100.0f;
        vText.parameter.Depth = 0.003f / vText.layout.Size;

        UpdateLetters();
    }

    public void SetCustomColor(string colorString)
    {
        this.customColor = colorString;
        // Color.clear from ralManager marks an unknown color name, and every letter is then set to
        // white.
        if (ralManager.GetColor(colorString) != Color.clear)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                Color color = ralManager.GetColor(colorString);
                transform.GetChild(i).GetComponent<LetterDragable>().SetColor(color);
            }
        }
        else
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).GetComponent<LetterDragable>().SetColor(Color.white);
            }
        }
    }

    public void SetPaintedColor(string colorString)
    {
        this.paintedColor = colorString;
        if (ralManager.GetColor(colorString) != Color.clear)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                Color color = ralManager.GetColor(colorString);
                // Children still lacking a LetterDragable are skipped.
                if (transform.GetChild(i).GetComponent<LetterDragable>() != null)
                {
                    transform.GetChild(i).GetComponent<LetterDragable>().SetColor(color);
                }
            }
        }
        else
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).GetComponent<LetterDragable>() != null)
                {
                    transform.GetChild(i).GetComponent<LetterDragable>().SetColor(Color.white);
                }
            }
        }
    }

    /// <summary>
    /// Only stores the choice; the letters change color through the paint, custom or backlight
    /// setters.
    /// </summary>
    public void SetColorType(ColorType type)
    {
        this.colorType = type;

    }

    public void SetStainlessSteelColor()
    {
        // Renderers on objects named "Status" keep their own material.
        Renderer[] rs = gameObject.GetComponentsInChildren<Renderer>();

        foreach (var r in rs)
        {
            if (r.gameObject.name == "Status") continue;
            r.material = stainlessSteelMaterial;
        }
    }

    public void SetBacklight(Backlight backlight)
    {
        this.backlight = backlight;

    }

    public void SetBacklightType(BacklightType backlightType)
    {
        this.backlightType = backlightType;

        // Cold leaves the letters white and warm tints them with a fixed warm color; either color
        // goes to every child letter.
        Color color = new Color32(255, 255, 255, 255);
        if (backlightType == BacklightType.COLD)
        {
            color = new Color32(255, 255, 255, 255);
        } else if(backlightType == BacklightType.WARM)
        {
            color = new Color32(255, 232, 150, 255);
        }


        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).GetComponent<LetterDragable>().SetColor(color);
        }
    }

    public void setFont(string fontStr)
    {
        this.font = fontStr;
        for (int i = 0; i < fonts.Length; i++)
        {
            if(fonts[i] == fontStr)
            {
                // The font is selected by file name, the matching fonts entry plus ".ttf". An
                // unmatched name keeps the previous font file.
                vText.parameter.Fontname = fonts[i] + ".ttf";
                break;
            }
        }
    }

    public override int GetPrice()
    {
        pricing = new Pricing();
        float price = pricing.GetProductPrice("text_quarolin_number");
        // The area uses truncated width and height, so 12.7 by 3.9 gives 12 × 3 = 36 before the
        // per-area rate is applied.
        float size = (int)width * (int)height;

        //BACKLIGHT
        if (backlight == Backlight.BACKLIGHT)
        {
            if (colorType == ColorType.PAINTED) // painted
            {
                price += size * pricing.GetProductPriceAttributeSimpleFromGroup("text_quarolin_number", "price_for_material_type", "painted");
            }
            else if (colorType == ColorType.CUSTOM) // custom
            {
            }
        }else if(backlight == Backlight.NO_BACKLIGHT)
        {
            price += size * pricing.GetProductPriceAttributeSimpleFromGroup("text_quarolin_number", "price_for_material_type", "custom");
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
        // rest still load.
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
            this.backlight = (Backlight)json["backlight"].i;
        }
        catch
        {

        }
        try
        {
            this.backlightType = (BacklightType)json["backlightType"].i;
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

        // Refresh runs 0.1 s later instead of immediately.
        Invoke("Refresh", 0.1f);
    }

    public void Refresh()
    {

        // SetText and SetTextSize each run UpdateLetters before the color step. The color step
        // then applies the paint color when there is no backlight and the backlight color when
        // there is one.
        SetText(text);
        setFont(font);
        SetTextSize(fontSize);
        SetBacklight(backlight);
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
        }else if(this.backlight == Backlight.BACKLIGHT)
        {
            SetBacklightType(this.backlightType);
        }
    }

    public override string GetElementName()
    {
        return base.GetElementName() + " (" + this.text + ")";
    }

    public override bool IsCorrect()
    {
        // Dragable is looked up on demand if not yet assigned.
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
