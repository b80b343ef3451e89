using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Downloads an image and shows it in the Image on this object.
/// </summary>
public class ImageWWW : MonoBehaviour {

    public void LoadImageFromWWW(string url) {
        StartCoroutine(LoadImage(new WWW(url)));
    }

    IEnumerator LoadImage(WWW www) {
        yield return www;

        if (www.error == null || www.error == string.Empty) {
            Texture2D texture = www.texture;
            GetComponent<Image>().sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        } else {
            Debug.Log("WWW Image Error: " + www.error);
        }
    }
}
