/*
 * Prices products from a JSON catalogue stored in PlayerPrefs under "pricing". The constructor
 * calls Init, which parses that string and keeps its "Products" array; the getters scan this array
 * by each entry's "code" and then descend into its "attributes" to read "base_price" or
 * "extra_price" as floats. Init is public, so calling it again reloads the catalogue from
 * PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pricing
{
    private JSONObject jsonProducts;

    public Pricing()
    {
        Init();
    }
    public void Init()
    {

        string jsonStr = PlayerPrefs.GetString("pricing");
        Debug.Log("json playerprefs= " + jsonStr);

        if (jsonStr != null)
        {
            JSONObject json = new JSONObject(jsonStr, -2, false, false);
            jsonProducts = json.GetField("Products");
        }

    }
    public JSONObject GetProduct(string code)
    {
        if (jsonProducts == null)
        {
            return null;
        }

        // This is a linear scan, so if two products share a code, the first one wins.
        for (int i = 0; i < jsonProducts.Count; i++)
        {
            if (jsonProducts[i]["code"].str == code)
            {
                return jsonProducts[i];
            }
        }
        return null;
    }
    public float GetProductPrice(string code)
    {
        return GetProduct(code)["base_price"].f;
    }
    public JSONObject GetProductAttributeGroup(string code, string attributeGroupCode)
    {
        JSONObject attributes = GetProduct(code)["attributes"];
        for (int i = 0; i < attributes.Count; i++)
        {
            if (attributes[i]["code"].str == attributeGroupCode)
            {
                return attributes[i];
            }
        }
        return null;
    }
    public float GetProductPriceAttributeSimple(string code, string attributeSimpleCode)
    {
        // A simple attribute is looked up at the same level as the groups, so its own
        // "extra_price" is read directly.
        return GetProductAttributeGroup(code, attributeSimpleCode)["extra_price"].f;
    }
    public float GetProductPriceAttributeSimpleFromGroup(string code, string attributeGroupCode, string attributeSimpleCode)
    {
        // The group's nested "attributes" array holds its options.
        JSONObject attributeGroup = GetProductAttributeGroup(code, attributeGroupCode)["attributes"];
        for (int i = 0; i < attributeGroup.Count; i++)
        {
            if (attributeGroup[i]["code"].str == attributeSimpleCode)
            {
                return attributeGroup[i]["extra_price"].f;
            }
        }
        // -1 means the group has no option with this code.
        return -1;
    }


}
