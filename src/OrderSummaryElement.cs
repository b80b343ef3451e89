/*
 * Fills one summary row with a title and a price, converted, formatted to two decimals and
 * followed by the currency name.
 */
using UnityEngine;
using UnityEngine.UI;

public class OrderSummaryElement : MonoBehaviour {

    public Text titleText;
    public Text priceText;

    public void Set (string title, float price) {
        titleText.text = string.Empty + title;
        priceText.text = " " + CurrencyDownloader.GetCalculatePrice(price).ToString("F2") + CurrencyDownloader.GetCurrencyName();
    }
}
