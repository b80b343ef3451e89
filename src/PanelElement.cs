/*
 * A configurable panel element of a product. Its size drives both the transform scale and an inner
 * box, its colour choice selects the material on every child renderer, and the same state feeds
 * the price, JSON save and load, and a text description. Width and height sit on this object's
 * scale, with the box kept 0.06 smaller, while depth lives only on the box. Loading from JSON
 * restores the values but applies no material, so Refresh must follow to repaint.
 */
using System;
using UnityEngine;

public class PanelElement : BaseElement {
    
    public enum ColorType {
        STAINLESS_STEEL, PAINTED, CUSTOM
    }

    public enum Layout {
        HORIZONTAL, VERTICAL
    }

    public GameObject box;

    public BackPanelElement backPanelElemeny;

    public Layout layout;

    public ColorType colorType;

    /// <summary>
    /// Default size in metres; prices and descriptions work in centimetres, so 0.70 is 70 cm.
    /// </summary>
    public float width = 0.70f;
    public float height = 0.40f;
    public float depth = 0.1f;

    public string customColor;
    public string paintedColor;

    public RALManager ralManager;

    public Material stainlessSteelMaterial;

    public Material customlMaterial;
    public Material customlMaterialRandom;

    public string[] paintedColors;

    // Use this for initialization
    void Start () {
        elementType = BaseElement.PANEL;
    }

    public float GetWidth () {
        return width;
    }

    public void SetColor (Material color) {
        gameObject.GetComponent<Renderer>().material = color;
    }

    public void SetWidth (float width) {
        transform.localScale = new Vector3(width, transform.localScale.y, transform.localScale.z);
        // The box stays 0.06 narrower than the panel, so a width of 0.70 gives a box of 0.64.
        box.transform.localScale = new Vector3(width - 0.06f, box.transform.localScale.y, box.transform.localScale.z);
        this.width = width;
    }

    public void SetHeight (float height) {
        transform.localScale = new Vector3(transform.localScale.x, height, transform.localScale.z);
        box.transform.localScale = new Vector3(box.transform.localScale.x, height - 0.06f, box.transform.localScale.z);
        this.height = height;
    }

    public void SetDepth (float depth) {
        box.transform.localScale = new Vector3(box.transform.localScale.x, box.transform.localScale.y, depth);
        this.depth = depth;
    }

    public float GetHeight () {
        // Height and depth are read back from the transforms, while width comes from the field;
        // SetHeight and SetDepth keep both in step.
        return transform.localScale.y;
    }

    public float GetDepth () {
        return box.transform.localScale.z;
    }

    public void SetColorType (ColorType type) {
        colorType = type;
        // Only stainless steel is applied here; painted and custom materials are set by
        // SetPaintedColor or SetCustomColor, as Refresh does.
        if (type == ColorType.STAINLESS_STEEL) {
            Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();
            foreach (Renderer r in renderers) {
                // Renderers on objects named Status keep their own material.
                if (r.gameObject.name == "Status") {
                    continue;
                }
                r.material = stainlessSteelMaterial;
            }
        }
    }

    public int GetColorType () {
        return (int) colorType;
    }

    public void SetPaintedColor (string colorString) {
        paintedColor = colorString;
        Material color;
        // An unknown RAL code makes GetColor return clear, and the fallback material is used.
        // Otherwise the looked-up colour is written onto the customlMaterial object itself, so
        // every renderer sharing that material changes colour too.
        if (ralManager.GetColor(colorString) != Color.clear) {
            customlMaterial.color = ralManager.GetColor(colorString);
            color = customlMaterial;
        } else {
            color = customlMaterialRandom;
        }
        
        Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();
        foreach (Renderer r in renderers) {
            if (r.gameObject.name == "Status") {
                continue;
            }
            r.material = color;
        }
    }

    public void SetCustomColor (string colorString) {
        customColor = colorString;
        Material color;
        if (ralManager.GetColor(colorString) != Color.clear) {
            customlMaterial.color = ralManager.GetColor(colorString);
            color = customlMaterial;
        } else {
            color = customlMaterialRandom;
        }
        Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();
        foreach (Renderer r in renderers) {
            if (r.gameObject.name == "Status") {
                continue;
            }
            r.material = color;
        }
    }

    public override int GetPrice () {
        pricing = new Pricing();

        float price = pricing.GetProductPrice("panel");
        // Area in whole square centimetres. Each side is truncated first, so a width of 0.705
        // counts as 70 cm, and 70 by 40 gives 2800.
        float scale = (int) (GetWidth() * 100) * (int) (GetHeight() * 100);

        if (colorType == ColorType.STAINLESS_STEEL) {
            price += scale * pricing.GetProductPriceAttributeSimpleFromGroup("panel", "price_per_cm_2_for_material_type", "stainless_steel");
        } else if (colorType == ColorType.PAINTED) {
            price += scale * pricing.GetProductPriceAttributeSimpleFromGroup("panel", "price_per_cm_2_for_material_type", "painted");
            // Painted and custom add a fixed charge on top of the per-area charge.
            price += pricing.GetProductPriceAttributeSimpleFromGroup("panel", "price_per_cm_2_for_material_type", "painted_constant");
        } else if (colorType == ColorType.CUSTOM) {
            price += scale * pricing.GetProductPriceAttributeSimpleFromGroup("panel", "price_per_cm_2_for_material_type", "custom");
            price += pricing.GetProductPriceAttributeSimpleFromGroup("panel", "price_per_cm_2_for_material_type", "custom_constant");
        }

        // The depth multiplier covers depths strictly between 25 and 51 cm and scales the whole
        // sum, fixed charges included; the default depth of 10 cm is not scaled.
        if (GetDepth() * 100 > 25 && GetDepth() * 100 < 51) {
            price *= pricing.GetProductPriceAttributeSimpleFromGroup("panel", "multipler_for_depth", "depth_from_25_to_50");
        }

        // The price is truncated to whole units.
        return (int) price;
    }

    public override JSONObject GetJSON () {
        JSONObject json = base.GetJSON();
        json.AddField("layout", layout.ToString().ToLower());
        json.AddField("width", GetWidth());
        json.AddField("height", GetHeight());
        json.AddField("depth", GetDepth());
        json.AddField("colorType", (int) colorType);
        json.AddField("paintedColor", paintedColor);
        json.AddField("customColor", customColor);
        return json;
    }

    public override void LoadFromJSON (JSONObject json) {
        try {
            // Each field is read in its own try, so a missing or malformed key leaves that value
            // unchanged and the other keys still load.
            layout = (Layout) Enum.Parse(typeof(Layout), json["layout"].str, true);
        } catch {
        }
        try {
            SetWidth(json["width"].f);
        } catch {
        }
        try {
            SetHeight(json["height"].f);
        } catch {
        }
        try {
            SetDepth(json["depth"].f);
        } catch {
        }
        try {
            this.paintedColor = json["paintedColor"].str;
        } catch {
        }
        try {
            this.customColor = json["customColor"].str;
        } catch {
        }
        try {
            // Only the colour type is set here; nothing is repainted until Refresh runs.
            this.colorType = (ColorType) json["colorType"].i;
        } catch {
        }
    }

    public void Refresh () {
        SetColorType(colorType);
        if (colorType == ColorType.PAINTED) {
            SetPaintedColor(paintedColor);
        } else if (colorType == ColorType.CUSTOM) {
            SetCustomColor(customColor);
        }
    }

    public override bool IsCorrect () {
        return true;
    }

    public override string GetDescription () {
        // Sizes are printed from the fields in centimetres, and only the colour that matches the
        // colour type is listed.
        string desc = string.Empty + elementName + "\n";
        desc += "Width=" + width * 100 + " cm\n";
        desc += "Height=" + height * 100 + " cm\n";
        desc += "Depth=" + depth * 100 + " cm\n";
        desc += "Color type=" + colorType.ToString() + "\n";
        if (colorType == ColorType.PAINTED) {
            desc += "Painting color=" + paintedColor + "\n";
        }
        if (colorType == ColorType.CUSTOM) {
            desc += "Custom color=" + customColor + "\n";
        }
        return desc;
    }
}
