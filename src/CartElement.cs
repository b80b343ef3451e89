/*
 * One row in the cart list. CartManager fills it through Set, and its buttons either open the
 * saved project in the matching editor scene or ask the manager to remove it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CartElement : MonoBehaviour {

    public CartManager cartManager;
    public Text titleText;
    public Text priceText;
    public ImageWWW image;
    public string projectId;
    public string type;

    public void Set(CartManager cartManager, string projectId, string type, string title, string price, string imageUrl) { 
        this.cartManager = cartManager;
        this.projectId = projectId;
        this.type = type;
        titleText.text = title;
        image.LoadImageFromWWW(imageUrl);
        // The price arrives as a string and is parsed back to a float, then converted, formatted
        // to two decimals, and given the currency name.
        float p = float.Parse(price);
        priceText.text = "" + CurrencyDownloader.GetCalculatePrice(p).ToString("F2") + CurrencyDownloader.GetCurrencyName();
    }

    public void Open() {
        // The project id is stored under this key for the editor scene; types other than "panel"
        // and "number" store it but load no scene.
        PlayerPrefs.SetString("project_id", projectId);
        if (type == "panel") {
            SceneManager.LoadSceneAsync("PanelEditor");
        }
        else if (type == "number")
        {
            SceneManager.LoadSceneAsync("NumberEditor");
        }
    }

    public void Remove() { 
        cartManager.RemoveFromCart(projectId);
    }
}
