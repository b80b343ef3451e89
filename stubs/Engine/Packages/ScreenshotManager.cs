// Stand-in for the screenshot asset: "takes" a screenshot of the screen's size, filled with the main
// camera's background colour, and hands it to the subscribers. Nothing is saved to an album.
using System;
using UnityEngine;

public class ScreenshotManager : MonoBehaviour
{
    public static event Action<Texture2D> OnScreenshotTaken;

    public static void SaveScreenshot(string fileName, string albumName, string fileType)
    {
        var shot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        Color background = Camera.main != null ? Camera.main.backgroundColor : Color.clear;
        var pixels = new Color[Screen.width * Screen.height];
        for (int i = 0; i < pixels.Length; i++) pixels[i] = background;
        shot.SetPixels(pixels);
        OnScreenshotTaken?.Invoke(shot);
    }
}
