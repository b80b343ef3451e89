/*
 * Models a mailbox placed in the design. It keeps a size, a finish type and two color strings,
 * shows the wide or slim model to match the size, and paints the child renderers. It prices itself
 * from the "mailbox" product and saves and restores its state as JSON. LoadFromJSON fills the
 * fields and then calls Refresh, which reapplies size, finish and color.
 */
using UnityEngine;

public class MailBoxElement : BaseElement
{
    public Size size;

    public enum Size
    {
        WIDE,
        SLIM
    }

    public ColorType colorType;

    public enum ColorType
    {
        STAINLESS_STEEL,
        PAINTED,
        CUSTOM
    }

    public string customColor;
    public string paintedColor;

    public RALManager ralManager;

    public GameObject wide3DModel;
    public GameObject slim3DModel;

    public Material stainlessSteelMaterial;

    public Material customlMaterial;
    public Material customlMaterialRandom;

    public string[] paintedColors;

    // Start is called before the first frame update
    void Start()
    {
        pricing = new Pricing();
        elementType = BaseElement.MAILBOX;

        dragable = GetComponent<Dragable>();
    }


    public void SetPaintedColor(string colorString)
    {
        this.paintedColor = colorString;


        // A color name that ralManager maps to Color.clear counts as unknown and gets
        // customlMaterialRandom instead of a tinted customlMaterial.
        Material newMaterial;
        if (ralManager.GetColor(colorString) != Color.clear)
        {

            customlMaterial.color = ralManager.GetColor(colorString);
            newMaterial = customlMaterial;
        }
        else
        {
            newMaterial = customlMaterialRandom;
        }

        Renderer[] rs = gameObject.GetComponentsInChildren<Renderer>();

        // Renderers on objects named "Status" are skipped so they keep their own material; every
        // other child renderer gets the same material.
        foreach (var r in rs)
        {
            if (r.gameObject.name == "Status") continue;
            r.material = newMaterial;
        }      
    }

    /// <summary>
    /// Same steps as SetPaintedColor; only the stored field differs, and that field decides what
    /// GetJSON and GetDescription report.
    /// </summary>
    public void SetCustomColor(string colorString)
    {
        this.customColor = colorString;
        Material newMaterial;
        if (ralManager.GetColor(colorString) != Color.clear)
        {

            customlMaterial.color = ralManager.GetColor(colorString);
            newMaterial = customlMaterial;
        }
        else
        {
            newMaterial = customlMaterialRandom;
        }

        Renderer[] rs = gameObject.GetComponentsInChildren<Renderer>();

        foreach (var r in rs)
        {
            if (r.gameObject.name == "Status") continue;
            r.material = newMaterial;
        }
    }

    public void SetColorType(ColorType type)
    {
        this.colorType = type;
        // Only stainless steel changes materials here; PAINTED and CUSTOM get their materials from
        // SetPaintedColor or SetCustomColor, which Refresh calls right after.
        if (type == ColorType.STAINLESS_STEEL)
        {
            Renderer[] rs = gameObject.GetComponentsInChildren<Renderer>();

            foreach (var r in rs)
            {
                if (r.gameObject.name == "Status") continue;
                r.material = stainlessSteelMaterial;
            }
        }
    }

    public int GetColorType()
    {
        // The int follows the enum order: 0 stainless steel, 1 painted, 2 custom. GetSize likewise
        // gives 0 for WIDE and 1 for SLIM.
        return (int)colorType;
    }

    public void SetSize(Size sizeType)
    {
        this.size = sizeType;

        if (size == Size.WIDE)
        {
            slim3DModel.SetActive(false);
            wide3DModel.SetActive(true);
        } else if (size == Size.SLIM)
        {
            slim3DModel.SetActive(true);
            wide3DModel.SetActive(false);
        }
    }

    public int GetSize()
    {
        return (int)size;
    }

    public override int GetPrice()
    {
        // The price is the base "mailbox" price plus the "material_type" attributes for the
        // finish: one attribute for stainless steel, and two (the rate and its constant) for
        // painted or custom. Base 200 plus painted 30 and painted_constant 10.5 gives 240.5, which
        // the cast truncates to 240.
        pricing = new Pricing();
        float price = pricing.GetProductPrice("mailbox");

        //STAINLESS STEEL
        if(colorType == ColorType.STAINLESS_STEEL)
        {
            price += pricing.GetProductPriceAttributeSimpleFromGroup("mailbox", "material_type", "stainless_steel");
        } else if(colorType == ColorType.PAINTED)
        {
            price += pricing.GetProductPriceAttributeSimpleFromGroup("mailbox", "material_type", "painted");
            price += pricing.GetProductPriceAttributeSimpleFromGroup("mailbox", "material_type", "painted_constant");
        }
        else if (colorType == ColorType.CUSTOM)
        {
            price += pricing.GetProductPriceAttributeSimpleFromGroup("mailbox", "material_type", "custom");
            price += pricing.GetProductPriceAttributeSimpleFromGroup("mailbox", "material_type", "custom_constant");
        }

        return (int)price;
    }

    public override JSONObject GetJSON()
    {
        JSONObject jsonElement = base.GetJSON();
        // Enums are stored as ints, so reordering Size or ColorType changes how saved projects
        // load.
        jsonElement.AddField("size", (int)this.size);
        jsonElement.AddField("colorType", (int)this.colorType);
        jsonElement.AddField("customColor", this.customColor);
        jsonElement.AddField("paintedColor", this.paintedColor);
            
        return jsonElement;
    }

    public override void LoadFromJSON(JSONObject json)
    {
        base.LoadFromJSON(json);
        // Each field has its own try block. If reading one throws, that field keeps its current
        // value and the rest are still read.
        try
        {
            this.size = (Size)json["size"].i;
        } catch { }

        try
        {
            this.colorType = (ColorType)json["colorType"].i;
        }
        catch { }

        try
        {
            this.customColor = json["customColor"].str;
        }
        catch { }

        try
        {
            this.paintedColor = json["paintedColor"].str;
        }
        catch { }

        Refresh();
    }

    public void Refresh()
    {
        // Size comes first, then the finish. The color call reads colorType, so colorType must
        // already hold the loaded value.
        SetSize(this.size);
        SetColorType(this.colorType);
        if(this.colorType == ColorType.PAINTED)
        {
            SetPaintedColor(paintedColor);
        } else if(colorType == ColorType.CUSTOM)
        {
            SetCustomColor(customColor);
        }
    }

    public override bool IsCorrect()
    {
        return dragable.correct;
    }

    public override string GetDescription()
    {
        string description = string.Empty + elementName + "\n";
        // Positions are multiplied by 10 and labeled cm, so a GetX() of 12.5 prints "X=125 cm".
        description += "X=" + GetX() * 10.0f + " cm" + "\n";
        description += "Y=" + GetY() * 10.0f + " cm" + "\n";

        description += "Size=" + this.size.ToString() + "\n";
        description += "Color type=" + this.colorType.ToString() + "\n";
        // Only the color string that matches the finish is listed; stainless steel lists none.
        if(colorType == ColorType.PAINTED)
        {
            description += "Painting color=" + this.paintedColor + "\n";
        }
        if (colorType == ColorType.CUSTOM)
        {
            description += "Custom color=" + this.customColor + "\n";
        }
        return description;
    }
}
