/*
 * Loads the user's cart from the server each time the object is enabled, builds one CartElement
 * row per item, and shows the converted total. Removing an item sends a request and, on success,
 * reloads the whole cart rather than editing rows locally. Requests run as coroutines over WWW,
 * and a loader object is shown while they are pending.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using System;

public class CartManager : MonoBehaviour {
    public ServerAPI serverAPI;
    public GameObject prefabCartElement;
    public Transform holder;
    public Text totalPriceText;
    public Button checkoutButton;

    public GameObject loader;

    public UniWebView webView;

    public void GetCart()
    {
        if (loader != null)
        {
            loader.SetActive(true);
        }
        // Destroy takes effect at the end of the frame, so iterating by index over childCount
        // still visits every old row.
        for (int i = 0; i < holder.childCount; i++)
        {
            Destroy(holder.GetChild(i).gameObject);
        }

        string url = ServerAPI.SERVER_URL + "cart/get.json?userId=" + serverAPI.customerId;
        WWW www = new WWW(url);
        StartCoroutine(GetCart(www));
    }

    public void RemoveFromCart(string projectId)
    {
        loader.SetActive(true);

        string url = ServerAPI.SERVER_URL + "cart/remove.json?projectId=" + projectId;
        WWW www = new WWW(url);
        StartCoroutine(RemoveFromCart(www));
    }

    IEnumerator RemoveFromCart(WWW www)
    {
        yield return www;

        if (www.error == null || www.error == string.Empty)
        {
            Debug.Log("WWW GetCart Ok!: " + www.text);
            // On success the cart is fetched again instead of deleting the row locally, which also
            // recalculates the total.
            GetCart();
        }
        else
        {
            Debug.Log("WWW GetCart Error: " + www.error);
            // On failure only the loader is hidden, and the rows stay as they were.
            loader.SetActive(false);
        }
    }

	// Use this for initialization
	public void OnEnable () {
        // Runs every time the object becomes active, so reopening the cart always refreshes it.
        GetCart();
    }

    IEnumerator GetCart(WWW www)
    {
        yield return www;

        if (www.error == null || www.error == string.Empty)
        {

            float priceCheckout = 0;

            Debug.Log("WWW GetCart Ok!: " + www.text);
            JSONObject jsonResponse = new JSONObject(www.text);
            // The response is read as an array of items, each with type, price, projectId and img
            // fields.
            for (int i = 0; i < jsonResponse.Count; i++)
            {
                GameObject element = Instantiate(prefabCartElement, holder);
                element.transform.localScale = new Vector3(1, 1, 1);
                CartElement cartElement = element.GetComponent<CartElement>();
                string type = jsonResponse[i]["type"].str;

                // The row title is the type in upper case with a leading dot, so "panel" becomes
                // ".PANEL".
                string typeString = "." + type.ToUpper();
                float price = jsonResponse[i]["price"].f;

                string projectId = jsonResponse[i]["projectId"].str;
                string urlImage = jsonResponse[i]["img"].str;
                cartElement.Set(this, projectId, type, typeString, string.Empty + price, urlImage);

                // Raw prices are summed here, and currency conversion is applied once to the
                // total.
                priceCheckout += price;
            }

            totalPriceText.text = "" + CurrencyDownloader.GetCalculatePrice(priceCheckout).ToString("F2") + CurrencyDownloader.GetCurrencyName();

            // Checkout is enabled only for a positive total, so an empty cart or a cart of free
            // items keeps it disabled.
            if (priceCheckout > 0)
            {
                checkoutButton.interactable = true;
            }
            else
            {
                checkoutButton.interactable = false;
            }

            loader.SetActive(false);
        }
        else
        {
            Debug.Log("WWW GetCart Error: " + www.error);
            loader.SetActive(false);
        }

    }

    public void Checkout() {

        // Opens the shop's cart page in the external browser, passing the customer email as a
        // query parameter.
        Application.OpenURL("https://shop.example/api/goToCart.php?email="+ serverAPI.customerEmail);
    }

    /// <summary>
    /// UniWebView load callback: shows the view on success, logs on failure, and hides the loader
    /// in both cases.
    /// </summary>
    void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
    {
        if (success)
        {
            webView.Show(false, UniWebViewTransitionEdge.None, 0.4f);
            
        }
        else
        {
            Debug.LogError("Something wrong in web view loading: " + errorMessage);
        }

        loader.SetActive(false);
    }

    void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
    {
        Debug.Log(message.rawMessage);
        if (string.Equals(message.path, "move"))
        {
            
        }
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
