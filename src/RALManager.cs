/*
 * Looks up RAL colour codes in a JSON array parsed from JSONString, where each entry holds a
 * numeric RAL and an RGB string.
 */
using MaterialUI;
using UnityEngine;

public class RALManager : MonoBehaviour {
    
    public string JSONString;

    private JSONObject json;
    
    // Use this for initialization
    void Start () {
        json = new JSONObject(JSONString);
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public string GetRGB (string ral) {
        if (json == null) {
            json = new JSONObject(JSONString);
        }
        string rgb = null;
        // Lowercasing and removing r, a, l and spaces turns "RAL 9010" into "9010", which is then
        // compared with each entry's RAL number as text.
        ral = ral.ToLower();
        ral = ral.Replace("r", string.Empty);
        ral = ral.Replace("a", string.Empty);
        ral = ral.Replace("l", string.Empty);
        ral = ral.Replace(" ", string.Empty);
        for (int i = 0; i < json.Count; i++) {
            if (string.Empty + json[i]["RAL"].i == ral) {
                rgb = json[i]["RGB"].str;
                break;
            }
        }
        return rgb;
    }

    public Color GetColor (string ral) {
        char[] separator = { '-' };

        if (GetRGB(ral) != null && GetRGB(ral) != string.Empty) {
            string rgb = GetRGB(ral);
            // The RGB string is split on dashes into three channels scaled to 0..1, so 255-128-0
            // gives 1, about 0.5 and 0; an unknown code gives clear.
            string[] splitted = rgb.Split(separator, 3);

            Color color = new Color(float.Parse(splitted[0]) / 255, float.Parse(splitted[1]) / 255, float.Parse(splitted[2]) / 255);
            print("R=" + color.r);
            print("G=" + color.g);
            print("B=" + color.b);
            return color;
        }
        return Color.clear;
    }
}
