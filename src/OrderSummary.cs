/*
 * Shows the order summary and turns the current design into a cart entry. Active checks every
 * element's placement before enabling the panel, and enabling rebuilds the price list and the
 * total. Ordering then runs a chain of callbacks: a screenshot is requested, cropped, encoded and
 * posted with the saved project JSON; the returned project id is posted to the cart; and a dialog
 * offers to jump to the cart scene. Each step starts only after the previous request succeeds, and
 * a failed request is only logged, which ends the chain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MaterialUI;

public class OrderSummary : MonoBehaviour {

    public GameObject panel;

    public Text totalPriceText;

    public GameObject holder;
    public GameObject prefabSummaryOrderElement;

    public Button orderButton;

    public QuarolinProduct quarolinProduct;

    public Button turnOn;
    public Button turnOff;

    public ServerAPI serverApi;

    public LoginWebManager loginWebManager;
    public JSONManager jsonManager;

    public void OnEnable () {
        // Destroy is deferred to the end of the frame, so childCount stays fixed during this loop
        // and every old row is removed before the new rows appear.
        for (int i = 0; i < holder.transform.childCount; i++) {
            Destroy(holder.transform.GetChild(i).gameObject);
        }

        foreach (BaseElement item in quarolinProduct.GetElements()) {
            print(item.GetPrice());
            GameObject option = Instantiate(prefabSummaryOrderElement, holder.transform);
            option.GetComponent<OrderSummaryElement>().Set(item.GetElementName(), item.GetPrice());
        }

        float totalPrice = quarolinProduct.GetTotalPrice();

        totalPriceText.text = Utility.GetLoc("Total") + " " + CurrencyDownloader.GetCalculatePrice(totalPrice).ToString("F2") + CurrencyDownloader.GetCurrencyName();

        // The order button is hidden for a zero total, so an empty design cannot start the order
        // chain.
        if (totalPrice > 0) {
            orderButton.gameObject.SetActive(true);
        } else {
            orderButton.gameObject.SetActive(false);
        }
    }

    public void Active () {
        // One misplaced element stops the panel from opening, so OnEnable does not run.
        foreach (BaseElement item in quarolinProduct.GetElements()) {
            if (!item.IsCorrect()) {
                ToastManager.Show(Utility.GetLoc("Some elements are wrong positioned"));
                return;
            }
        }
        gameObject.SetActive(true);
    }

    private void ScreenshotTakenAddToCart (Texture2D image) {
        // Unsubscribes first, so a later screenshot taken elsewhere does not submit the project
        // again.
        ScreenshotManager.OnScreenshotTaken -= ScreenshotTakenAddToCart;

        // The centre square of the shorter side, on a landscape or a portrait screen.
        int side = Mathf.Min(image.width, image.height);
        Texture2D crop = new Texture2D(side, side, image.format, false);
        // Example: a 1920x1080 shot gives a side of 1080 and reads from x 420, y 0.
        crop.SetPixels(image.GetPixels((image.width - side) / 2, (image.height - side) / 2, side, side));

        turnOff.onClick.Invoke();

        Texture2D scaled = Utility.ScaleTexture(crop, 400, 400);
        // The square is shrunk to 400x400, stored as JPEG at quality 80 and converted to base64 so
        // it can travel as a plain form field.
        string encoded = System.Convert.ToBase64String(scaled.EncodeToJPG(80));
        Destroy(crop);
        Destroy(scaled);
        print(encoded);
        AddProjectToCart(string.Empty + serverApi.customerId,
            jsonManager.SaveJSON(),
            quarolinProduct.name,
            encoded,
            quarolinProduct.GetProductType(),
            quarolinProduct.GetAllDescriptions());
        panel.SetActive(true);
    }

    public void AddProjectToCart (string customerId, string json, string title, string imageData, string type, string description) {
        string url = ServerAPI.SERVER_URL + "projects/addProject2.json";

        WWWForm form = new WWWForm();
        form.AddField("id", customerId);
        form.AddField("json", json);
        form.AddField("title", title);
        form.AddField("img", imageData);
        form.AddField("type", type);
        form.AddField("favourite", 0);
        form.AddField("description", description);

        WWW www = new WWW(url, form);
        StartCoroutine(AddProjectToCart(www));
    }

    public void AddProjectToCart () {
        // With a customer id of -1 the call does nothing; otherwise turnOn is pressed and the
        // panel is hidden before the capture.
        if (serverApi.customerId != -1) {
            turnOn.onClick.Invoke();
            panel.SetActive(false);
            ScreenshotManager.OnScreenshotTaken += ScreenshotTakenAddToCart;
            ScreenshotManager.SaveScreenshot("MyScreenshot", "ScreenshotApp", "jpeg");
        }
    }

    private IEnumerator AddProjectToCart (WWW www) {
        yield return www;

        // check for errors
        if (www.error == null || www.error == string.Empty) {
            Debug.Log("WWW AddProject Ok!: " + www.text);

            JSONObject jsonObject = new JSONObject(www.text);
            // The project id from the response is kept on serverApi, and the cart request that
            // follows needs it.
            serverApi.projectId = jsonObject["id"].str;

            AddToCart(string.Empty + serverApi.customerId,
                string.Empty + serverApi.projectId,
                string.Empty + quarolinProduct.GetTotalPrice(),
                string.Empty + quarolinProduct.GetShippingClass());
        } else {
            Debug.Log("WWW AddProject Error: " + www.error);
        }
    }

    public void AddToCart (string customerId, string projectId, string price, string shippingClass) {
        string url = ServerAPI.SERVER_URL + "cart/add.json?userId=" + customerId + "&projectId=" + projectId + "&price=" + price + "&shipping=" + shippingClass;

        WWW www = new WWW(url);
        StartCoroutine(AddToCart(www));
    }

    private IEnumerator AddToCart (WWW www) {
        yield return www;

        // check for errors
        if (www.error == null || www.error == string.Empty) {
            Debug.Log("WWW AddProject Ok!: " + www.text);

            DialogManager.ShowAlert(
                Utility.GetLoc("Want go to cart?"),
                () => {
                    ShowCart();
                },
                Utility.GetLoc("Go to cart"), Utility.GetLoc("Added to cart"), null, null, Utility.GetLoc("Stay here")
            );
        } else {
            Debug.Log("WWW AddToCart Error: " + www.error);
        }
    }

    private void ShowCart() {
        PlayerPrefs.SetInt("show_cart", 1);
        UnityEngine.SceneManagement.SceneManager.LoadScene("Mobile Menu");
    }
}
