using System.Linq;
using MaterialUI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : Job
{
    /// <summary>
    /// LoadScene only records the pending scene, so this name changes once a frame has run, which
    /// is why most asserts on it follow an Engine.Run.
    /// </summary>
    static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

    [Fact]
    public void M1_a_different_server_version_shows_the_update_panel()
    {
        Open("Mobile Menu");
        Assert.False(Named("Update Panel").activeSelf);
        // The server reports 1.0 unless it is configured otherwise, so 0.9 makes the versions
        // differ; the finally block puts 1.0 back so later tests match the server again.
        Application.version = "0.9";
        try
        {
            Open("Mobile Menu");
            Assert.True(Named("Update Panel").activeSelf);
            Tap("Update");
            Assert.StartsWith("https://play.google.com/store/apps/details?id=", Application.OpenedURLs.Single());
        }
        finally { Application.version = "1.0"; }
    }

    [Fact]
    public void M2_favourites_are_listed_opened_and_removed_after_asking()
    {
        SignIn(1);
        Open("Mobile Menu");
        Assert.Equal(new[] { "Front gate panel", "House number 12" }, Texts("Favourite Title"));
        // Disabling and re-enabling the panel, then waiting a second, must leave the same two rows
        // rather than a second copy of them.
        Named("Favourites").SetActive(false);
        Named("Favourites").SetActive(true);
        Engine.Run(1);
        Assert.Equal(new[] { "Front gate panel", "House number 12" }, Texts("Favourite Title"));
        Named("Favourite Title").transform.parent.Find("Open Favourite").GetComponent<Button>().onClick.Invoke();
        Engine.Run(1);
        Assert.Equal("NumberEditor", Scene);
        Assert.Equal("12", ((NumberTextElement2)Find<QuarolinNumberManager>("Number Manager").elements[0]).text);

        SignIn(3);
        Open("Mobile Menu");
        Assert.Equal(new[] { "Old panel" }, Texts("Favourite Title"));
        Tap("Remove Favourite");
        Assert.Equal("Remove project?", DialogManager.current.body);
        // Dismissing keeps the row; only affirming the second tap removes it.
        DialogManager.Dismiss();
        Engine.Run(0.5f);
        Assert.Single(Texts("Favourite Title"));
        Tap("Remove Favourite");
        DialogManager.Affirm();
        Engine.Run(1);
        Assert.Empty(Texts("Favourite Title"));
        // Reopening the menu reloads the list, so the removal must also have reached the server.
        Open("Mobile Menu");
        Assert.Empty(Texts("Favourite Title"));
    }

    [Fact]
    public void M3_recommended_projects_show_the_title_of_the_language_and_open()
    {
        Open("Mobile Menu");
        Assert.Equal(new[] { "Modern panel", "Number 7" }, Texts("Recommended Title"));
        // After switching to Polish, reopening the menu must show each project's Polish title
        // instead of its English one.
        I2.Loc.LocalizationManager.CurrentLanguage = "Polish";
        Open("Mobile Menu");
        Assert.Equal(new[] { "Nowoczesny panel", "Numer 7" }, Texts("Recommended Title"));
        Find<RecommendedProjectsManager>("Recommended panel").GetComponentInChildren<RecommendedProjectsElement>().Open();
        Engine.Run(1);
        Assert.Equal("PanelEditor", Scene);
        Assert.Equal("3", PlayerPrefs.GetString("project_id"));
        Assert.Equal(BaseElement.VIDEO_INTERCOM_ANALOG, ((BaseElement)Find<QuarolinPanelManager>("Panel Manager").elements[0]).elementType);
    }

    [Fact]
    public void M4_the_cart_lists_its_rows_opens_removes_and_checks_out()
    {
        SignIn(9);
        PlayerPrefs.SetString("CURRENCY", "EUR");
        Open("PanelEditor");
        // Summary then Order puts the edited panel into customer 9's cart, which the menu's Cart
        // screen then lists with a euro total because CURRENCY is EUR.
        Tap("Summary");
        Tap("Order");
        Open("Mobile Menu");
        Tap("Cart");
        Assert.Equal(new[] { ".PANEL" }, Texts("Cart Title"));
        Assert.Equal("134.88 €", TextOf("Cart Total"));
        Assert.True(Find<Button>("Checkout").interactable);
        Tap("Checkout");
        Assert.Equal("https://shop.example/api/goToCart.php?email=customer9@example.com", Application.OpenedURLs.Single());
        Tap("Open Project");
        Engine.Run(1);
        Assert.Equal("PanelEditor", Scene);
        Assert.Equal("134.88 €", TextOf("Price"));

        Open("Mobile Menu");
        Tap("Cart");
        Tap("Remove From Cart");
        Engine.Run(0.5f);
        Assert.Empty(Texts("Cart Title"));
        Assert.Equal("0.00 €", TextOf("Cart Total"));
        Assert.False(Find<Button>("Checkout").interactable);
        Assert.False(Named("Loader").activeSelf);
    }

    [Fact]
    public void M5_account_guide_version_marker_order_language_and_logout()
    {
        SignIn(1);
        // A stored 1 means the guide is hidden, so the switch starts off; turning it on writes the
        // inverse, 0.
        PlayerPrefs.SetInt("guide_dont_show", 1);
        Open("Mobile Menu");
        Tap("Account");
        Assert.False(Find<Toggle>("Guide Switch").isOn);
        Assert.Equal("1.0", TextOf("Version"));
        Find<Toggle>("Guide Switch").isOn = true;
        Assert.Equal(0, PlayerPrefs.GetInt("guide_dont_show", 1));

        Tap("Order Marker");
        Assert.True(DialogManager.current.isPrompt);
        // The prompt's input is the email: one without an at sign gives the format toast, and a
        // valid one gives the sent toast.
        DialogManager.Affirm("jan.example.com");
        Engine.Run(0.5f);
        Assert.Equal("Wrong email format", ToastManager.last);
        Tap("Order Marker");
        DialogManager.Affirm("jan@example.com");
        Engine.Run(0.5f);
        Assert.Equal("Marker sent", ToastManager.last);

        // Language option 1 also sets the currency to PLN and closes the account screen, so
        // Account is tapped again before the currency is changed.
        Set("Language", 1);
        Assert.Equal(("Polish", "PLN"), (I2.Loc.LocalizationManager.CurrentLanguage, PlayerPrefs.GetString("CURRENCY")));
        Assert.False(Named("Account Screen").activeSelf);
        Tap("Account");
        Set("Currency", 0);
        Assert.Equal("EUR", PlayerPrefs.GetString("CURRENCY"));

        Tap("Account");
        Tap("Logout");
        // The title is in Polish because the language was switched above.
        Assert.Equal("Wyloguj", DialogManager.current.title);
        DialogManager.Affirm();
        Engine.Run(0.2f);
        Assert.Equal("Start Mobile", Scene);
        Assert.False(PlayerPrefs.HasKey("customer_id"));
        Assert.False(PlayerPrefs.HasKey("guide_dont_show"));
        Assert.False(PlayerPrefs.HasKey("CURRENCY"));
    }

    [Fact]
    public void M6_the_currency_follows_the_system_language_and_keeps_the_last_rate()
    {
        // before the first rate is downloaded
        PlayerPrefs.SetString("CURRENCY", "EUR");
        // EUR prices are the PLN amount divided by the stored rate; with no rate stored yet, 400
        // gives 100, so the rate used is 4.
        Assert.Equal(100f, CurrencyDownloader.GetCalculatePrice(400), 3);
        PlayerPrefs.DeleteAll();
        // With prefs cleared and a Polish system language, opening the menu picks PLN and stores
        // the server's 4.3 under EUR, so 430 stays 430 in PLN and becomes 430 / 4.3 = 100 in EUR.
        Application.systemLanguage = SystemLanguage.Polish;
        Open("Mobile Menu");
        Assert.Equal("PLN", PlayerPrefs.GetString("CURRENCY"));
        Assert.Equal(4.3f, PlayerPrefs.GetFloat("EUR"));
        Assert.Equal(" zł", CurrencyDownloader.GetCurrencyName());
        Assert.Equal(430f, CurrencyDownloader.GetCalculatePrice(430));
        PlayerPrefs.SetString("CURRENCY", "EUR");
        Assert.Equal(100f, CurrencyDownloader.GetCalculatePrice(430), 3);
        Assert.Equal(" €", CurrencyDownloader.GetCurrencyName());

        PlayerPrefs.SetFloat("EUR", 4.1f);
        // Port 1 on loopback is expected to give no answer, so the stored 4.1 must survive instead
        // of 4.3, and the stored EUR choice must win over the Polish system language.
        ServerAPI.SERVER_URL = "http://127.0.0.1:1/";
        Open("Mobile Menu");
        Assert.Equal(4.1f, PlayerPrefs.GetFloat("EUR"));
        Assert.Equal("EUR", PlayerPrefs.GetString("CURRENCY"));
        PlayerPrefs.DeleteKey("EUR");
        Open("Mobile Menu");
        Assert.Equal(4.3f, PlayerPrefs.GetFloat("EUR"));
    }

    [Fact]
    public void M7_the_pricing_is_the_servers_or_else_the_default()
    {
        Open("Mobile Menu");
        // Opening the menu must leave the stored pricing equal to the pricing.json resource.
        Assert.Equal(Scenes.Res("pricing.json"), PlayerPrefs.GetString("pricing"));
        var downloader = new GameObject("Pricing").AddComponent<PricingDownloader>();
        // Both fields are set before any frame runs, so the downloader sees them when it starts;
        // with an address that gives no answer, defaultPricing is stored, and its empty list has
        // no panel product.
        downloader.defaultPricing = "{\"Products\":[]}";
        downloader.url = "http://127.0.0.1:1/panel/products/get.json";
        Engine.Run(0.2f);
        Assert.Equal("{\"Products\":[]}", PlayerPrefs.GetString("pricing"));
        Assert.Null(new Pricing().GetProduct("panel"));
    }

    [Fact]
    public void M8_the_start_slider_springs_back_unless_held_and_fires_once()
    {
        Open("Start Mobile");
        var slider = Find<Slider>("Start Slider");
        // Without a press the slider springs back toward 0: half a second after 0.5 it reads about
        // 0.088 and the fill is fully transparent.
        slider.value = 0.5f;
        Engine.Run(0.5f);
        Assert.Equal(0.088f, slider.value, 3);
        Assert.Equal(0f, Find<Image>("Slider Fill").color.a);

        // While the slider is pressed its value holds; releasing it at 0.95 fires the start once,
        // which moves to screen 1, shows the continue panel and hides the hint.
        Engine.Press(slider.gameObject);
        slider.value = 0.5f;
        Engine.Run(0.2f);
        Assert.Equal(0.5f, slider.value, 3);
        Assert.Equal(0.5f, Find<Text>("Slider Text").color.a, 3);
        slider.value = 0.95f;
        Engine.Run(0.2f);
        Engine.Release();
        Engine.Run(0.1f);
        Assert.Equal(1, Find<ScreenView>("Screens").currentScreen);
        Assert.True(Find<RunSlider>("Start Slider").fired);
        Assert.True(Named("Continue Panel").activeSelf);
        Assert.False(Named("Slider Hint").activeSelf);
        Assert.Equal(100f, Find<Image>("Slider Fill").color.a);
        Tap("Continue");
        Assert.Equal("Mobile Menu", Scene);
    }

    [Fact]
    public void M9_the_counter_stays_within_0_to_8_and_the_dropdown_wraps_MaterialUI()
    {
        var counter = new GameObject("Counter").AddComponent<CounterUI>();
        counter.text = counter.gameObject.AddComponent<Text>();
        // Ten steps up stop at 8, and two steps down from 1 stop at 0, with the Text kept in step
        // each time.
        for (int i = 0; i < 10; i++) counter.Up();
        Assert.Equal((8, "8"), (counter.value, counter.text.text));
        counter.value = 1;
        counter.Down();
        counter.Down();
        Assert.Equal((0, "0"), (counter.value, counter.text.text));

        var dropdown = new GameObject("Dropdown");
        var material = dropdown.AddComponent<MaterialDropdown>();
        var wrapper = dropdown.AddComponent<QuarolinDropdownMaterialUI>();
        // The wrapper is used only after one frame has run, and its value is then checked in both
        // directions against the MaterialDropdown's selection.
        Engine.Frame();
        wrapper.value = 2;
        Assert.Equal(2, material.currentlySelected);
        material.currentlySelected = 1;
        Assert.Equal(1, wrapper.value);
    }
}
