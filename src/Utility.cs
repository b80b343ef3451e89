using System.Text.RegularExpressions;
using MaterialUI;
using UnityEngine;

public static class Utility {

    /// <summary>
    /// The translation of a term in the current language, or null when it has none.
    /// </summary>
    public static string GetLoc(string term) {
        return I2.Loc.LocalizationManager.GetTranslation(term);
    }

    /// <summary>
    /// Shows the messages of the server's "errors" object to the user.
    /// </summary>
    public static void ShowError(JSONObject json) {
        JSONObject errors = json["errors"];
        string text = string.Empty;
        for (int i = 0; i < errors.Count; i++) {
            text += (errors[i].str ?? errors[i].ToString()) + "\n";
        }
        ToastManager.Show(text.Trim());
    }

    public static bool IsEmail(string email) {
        return email != null && Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
    }

    /// <summary>
    /// Resizes by nearest pixel.
    /// </summary>
    public static Texture2D ScaleTexture(Texture2D source, int width, int height) {
        Texture2D result = new Texture2D(width, height, source.format, false);
        Color[] pixels = new Color[width * height];
        for (int y = 0; y < height; y++) {
            for (int x = 0; x < width; x++) {
                pixels[y * width + x] = source.GetPixel(x * source.width / width, y * source.height / height);
            }
        }
        result.SetPixels(pixels);
        result.Apply();
        return result;
    }
}
