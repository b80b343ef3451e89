/*
 * Tests the panel editor scene, where a QuarolinPanelManager holds the front panel and its parts:
 * mailbox, intercoms, keypads, video intercoms and texts. Each test drives it through UI taps,
 * sliders, direct calls and pointer holds and drags. The assertions cover part limits, selection
 * and property panels, sizes and materials, overlap flags, deletion, descriptions, prices,
 * shipping classes, ordering into the cart, and the camera, AR, menu and guide screens. Product
 * and Panel are looked up on every use, so they follow the scene the last Open loaded. Prices read
 * in złoty once "CURRENCY" is "PLN" and in euros in tests that don't set it, each euro figure
 * being the złoty sum divided by 4.3.
 */
using System.Linq;
using MaterialUI;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;
using Xunit;

public class PanelDesignerTests : Job
{
    static QuarolinPanelManager Product => Find<QuarolinPanelManager>("Panel Manager");
    static PanelElement Panel => Find<PanelElement>("Front Panel");

    /// <summary>
    /// Uses AddElement, which returns null for a refused type (see P2). It then refreshes the price
    /// and runs half a second before the caller uses the part.
    /// </summary>
    static BaseElement Add(int type)
    {
        BaseElement e = Product.AddElement(type);
        Product.UpdatePrice();
        Engine.Run(0.5f);
        return e;
    }

    /// <summary>
    /// The length of the hold matters. In P8 a drag only starts after more than half a second of
    /// holding, while in P3 a 0.1 s hold and release acts as a tap.
    /// </summary>
    static void Hold(BaseElement part, float seconds)
    {
        Engine.Press(part.gameObject);
        Engine.Run(seconds);
    }

    /// <summary>
    /// Moves the pointer to the screen position of a world point on the z = 0 plane.
    /// </summary>
    static void DragTo(float x, float y) => Engine.MovePointer(Engine.ScreenPoint(new Vector3(x, y, 0)));

    [Fact]
    public void P10_price_is_the_panel_plus_its_parts_in_the_chosen_currency()
    {
        PlayerPrefs.SetString("CURRENCY", "PLN");
        Open("PanelEditor");
        // The default panel is 70 × 40 = 2800 cm²; at 0.1 that is 280, plus 300 makes 580. The
        // one-unifon intercom adds 500 + 120 = 620, for 1200.
        Assert.Equal("580.00 zł", TextOf("Price"));
        Product.AddElementGUI(BaseElement.INTERCOM_ANALOG);
        Engine.Run(0.5f);
        // 70 x 40 cm of stainless steel at 0.1 a cm², on 300, and an intercom at 500 + 120 a unifon
        Assert.Equal("1200.00 zł", TextOf("Price"));
    }

    [Fact]
    public void P1_an_empty_project_selects_the_panel_and_a_saved_one_is_restored()
    {
        Open("PanelEditor");
        Assert.Equal("Panel", TextOf("Title"));
        Assert.Equal("134.88 €", TextOf("Price"));

        PlayerPrefs.SetString("project_id", "1");
        Open("PanelEditor");
        Assert.Equal(0.9f, Panel.width, 3);
        Assert.Equal(PanelElement.ColorType.PAINTED, Panel.colorType);
        Assert.Equal("RAL 7016", Panel.paintedColor);
        Assert.Equal(2, Product.elements.Count);
        Assert.Equal(2, Product.elements.OfType<IntercomAnalogElement>().Single().intercoms);
        Assert.Equal(-2f, ((BaseElement)Product.elements[0]).GetX(), 3);
        Assert.Equal(0.25f, ((BaseElement)Product.elements[1]).transform.position.x, 3);
    }

    [Fact]
    public void P2_parts_are_made_under_the_holder_within_their_limits_and_the_buttons_grey_out()
    {
        Open("PanelEditor");
        // Two Add Mailbox taps still leave one mailbox, and six Add Text taps leave five texts.
        // Types 1, 3 and 2 passed to ExistsElement give these counts: 1, 1, 5.
        Tap("Add Mailbox");
        Tap("Add Mailbox");
        Tap("Add Intercom");
        for (int i = 0; i < 6; i++) Tap("Add Text");
        Assert.Equal(new[] { 1, 1, 5 }, new[] { 1, 3, 2 }.Select(Product.ExistsElement));
        var mailbox = (BaseElement)Product.elements[0];
        Assert.Equal("Holder", mailbox.transform.parent.name);
        Assert.Same(Product, mailbox.GetComponent<SelectableElement>().quarolinPanelManager);
        Assert.Same(Product.deleteBar, mailbox.GetComponent<Dragable>().deleteBar);
        // The buttons of parts at their limit become non-interactive. Both video intercom buttons
        // are greyed out too, although no video intercom was added.
        Assert.Equal(new[] { "Add Mailbox", "Add Text", "Add Intercom", "Add Analog Video Intercom", "Add IP Video Intercom" },
            Engine.Live.Where(o => o.GetComponent<Button>() is Button b && !b.interactable).Select(o => o.name));
        // AddElement does not go through the buttons: types 4 to 7 are still accepted here, while
        // type 8 returns null.
        foreach (int type in new[] { 4, 5, 6, 7 }) Assert.NotNull(Product.AddElement(type));
        Assert.Null(Product.AddElement(8));
    }

    [Fact]
    public void P3_tapping_a_part_shows_its_properties_only()
    {
        Open("PanelEditor");
        BaseElement intercom = Add(BaseElement.INTERCOM_ANALOG);
        // A 0.1 s hold and release selects the part. Only its property panel and the delete button
        // are then shown; tapping the front panel hides the delete button again.
        Hold(intercom, 0.1f);
        Engine.Release();
        Engine.Run(0.1f);
        Assert.Equal("Intercom", TextOf("Title"));
        Assert.True(Named("Intercom Properties").activeSelf);
        Assert.False(Named("Panel Properties").activeSelf);
        Assert.True(Named("Delete").activeSelf);
        Engine.Press(Named("Front Panel"));
        Engine.Release();
        Assert.Equal("Panel", TextOf("Title"));
        Assert.False(Named("Delete").activeSelf);
        // The title follows the localisation language, so selecting the same part under Polish
        // shows its Polish name.
        I2.Loc.LocalizationManager.CurrentLanguage = "Polish";
        Product.SetSelectedElement(intercom);
        Assert.Equal("Domofon", TextOf("Title"));
        // the panel's manager listed after the part's keeps the part's delete button
        var properties = Find<ElementsManagerWeb>("Properties");
        properties.baseElementManagers = properties.baseElementManagers.Reverse().ToArray();
        Product.SetSelectedElement(intercom);
        Assert.True(Named("Delete").activeSelf);
    }

    [Fact]
    public void P3_the_mobile_elements_manager_unlocks_the_extra_tab_for_the_mailbox()
    {
        // Builds a mobile ElementsManager by hand from bare components: a tab view, both pages, a
        // delete button, a title, and one child KeypadAnalogManager typed as KEYPAD_ANALOG.
        var root = new GameObject("Mobile");
        var manager = root.AddComponent<ElementsManager>();
        manager.tabView = root.AddComponent<TabView>();
        manager.pageProperites = new GameObject("Properties Page").AddComponent<TabPage>();
        manager.pageExtraProperties = new GameObject("Extra Page").AddComponent<TabPage>();
        manager.tabView.pages = new[] { manager.pageProperites, manager.pageExtraProperties };
        manager.deleteButton = new GameObject("Delete");
        manager.titleText = new GameObject("Title").AddComponent<Text>();
        var mailboxManager = new GameObject("Mailbox Manager").AddComponent<KeypadAnalogManager>();
        mailboxManager.transform.SetParent(root.transform);
        mailboxManager.elementType = BaseElement.KEYPAD_ANALOG;
        mailboxManager.additionalKeypad = mailboxManager.gameObject.AddComponent<MaterialCheckbox>();
        mailboxManager.additionalKeypad.toggle = mailboxManager.gameObject.AddComponent<Toggle>();
        Engine.Run(0.1f);
        // After one run the child manager is inactive, so it stays hidden until an element of its
        // type is selected.
        Assert.False(mailboxManager.gameObject.activeSelf);

        var keypad = new GameObject("Keypad").AddComponent<KeypadAnalogElement>();
        keypad.elementType = BaseElement.KEYPAD_ANALOG;
        keypad.aditionalKeypad = true;
        // Selecting a keypad that has the extra keypad flag shows its manager, copies the flag
        // into the checkbox and leaves the extra page locked. Selecting a mailbox unlocks that
        // page and hides delete.
        manager.SelectedElement(keypad);
        Assert.True(mailboxManager.gameObject.activeSelf);
        Assert.True(mailboxManager.additionalKeypad.toggle.isOn);
        Assert.False(manager.pageExtraProperties.interactable);

        var mailbox = new GameObject("Mailbox").AddComponent<MailBoxElement>();
        mailbox.elementType = BaseElement.MAILBOX;
        manager.SelectedElement(mailbox);
        Assert.True(manager.pageExtraProperties.interactable);
        Assert.False(manager.deleteButton.activeSelf);
    }

    [Fact]
    public void P4_the_panel_follows_its_sliders_layout_and_colours()
    {
        Open("PanelEditor");
        // Width 90 and depth 30 give a local scale of (0.9, 0.4, 1), one scene unit per 100 cm.
        // The inner box is 6 cm smaller in width and height, and the whole-dimension label reads 5
        // cm less than the panel label on those two sides.
        Set("Width", 90);
        Set("Depth", 30);
        Assert.Equal(new Vector3(0.9f, 0.4f, 1), Panel.transform.localScale);
        Assert.Equal(new Vector3(0.84f, 0.34f, 0.3f), Panel.box.transform.localScale);
        Assert.Equal("85cm x 35cm x 30cm", TextOf("Whole Dimensions"));
        Assert.Equal("90cm x 40cm x 30cm", TextOf("Panel Dimensions"));
        // Layout 1, shown below to be VERTICAL, makes the width slider drive the height. 120 gives
        // a height of 1.2 while the width stays 0.9, and reselecting the panel after adding a part
        // keeps both.
        Set("Layout", 1);
        Set("Width", 120);
        Assert.Equal(1.2f, Panel.height, 3);
        Assert.Equal(0.9f, Panel.width, 3);
        var mailbox = (MailBoxElement)Add(BaseElement.MAILBOX);
        // The mailbox gets its own paint, so the assertion below shows the panel's colour changes
        // leave it alone.
        mailbox.SetPaintedColor("RAL 9005");
        Product.SetSelectedElement(Panel);
        Engine.Run(0.1f);
        Assert.Equal((0.9f, 1.2f), (Panel.width, Panel.height));

        // Colour type 1 with colour index 3 paints RAL 3020 and keeps the custom field hidden.
        // Type 2 takes a RAL name from the field on end edit, and type 0 puts back the stainless
        // steel material.
        Set("Panel Color Type", 1);
        Set("Panel Color", 3);
        Assert.Equal("RAL 3020", Panel.paintedColor);
        Assert.Equal(new Color(204 / 255f, 6 / 255f, 5 / 255f), Panel.GetComponent<Renderer>().material.color);
        Assert.False(Named("Panel Custom Color").activeSelf);
        Set("Panel Color Type", 2);
        var custom = Find<InputField>("Panel Custom Color");
        custom.text = "RAL 6005";
        custom.onEndEdit.Invoke(custom.text);
        Assert.Equal("RAL 6005", Panel.customColor);
        Assert.Equal(new Color(47 / 255f, 69 / 255f, 56 / 255f), Panel.GetComponent<Renderer>().material.color);
        Assert.Equal(new Color(10 / 255f, 10 / 255f, 10 / 255f), mailbox.GetComponent<Renderer>().material.color);
        Set("Panel Color Type", 0);
        Assert.Same(Panel.stainlessSteelMaterial, Panel.GetComponent<Renderer>().material);
        Assert.Empty(Engine.Errors);

        // GetJSON and LoadFromJSON carry the layout into a freshly opened scene.
        string saved = Product.GetJSON();
        Open("PanelEditor");
        Product.LoadFromJSON(new JSONObject(saved));
        Assert.Equal(PanelElement.Layout.VERTICAL, Panel.layout);
    }

    [Fact]
    public void P5_the_mailbox_follows_its_size_and_colours()
    {
        Open("PanelEditor");
        var mailbox = (MailBoxElement)Add(BaseElement.MAILBOX);
        Product.SetSelectedElement(mailbox);
        // Size 1 shows the slim model. Painting gives it customlMaterial, and the custom colour
        // type gives it customlMaterialRandom.
        Set("Mailbox Size", 1);
        Assert.True(mailbox.slim3DModel.activeSelf);
        Assert.False(mailbox.wide3DModel.activeSelf);
        Set("Mailbox Color Type", 1);
        Set("Mailbox Color", 1);
        Assert.Equal("RAL 7016", mailbox.paintedColor);
        Assert.Same(mailbox.customlMaterial, mailbox.slim3DModel.GetComponent<Renderer>().material);
        // With the mailbox selected, its Status renderer carries the Dragable's drag material.
        Assert.Same(mailbox.dragable.drag, mailbox.transform.Find("Status").GetComponent<Renderer>().material);
        // 400 + 100 + 50 for painting, and the panel's 580
        Assert.Equal("1130.00 zł", PriceInZloty());
        Set("Mailbox Color Type", 2);
        Assert.True(Named("Mailbox Custom Color").activeSelf);
        Assert.Same(mailbox.customlMaterialRandom, mailbox.slim3DModel.GetComponent<Renderer>().material);

        // For this hand-built mobile MailBoxManager, SetElement keeps the element and sets the
        // type dropdown to index 1 for PAINTED. It also re-enables the colour dropdown that was
        // hidden just before.
        var mobile = new GameObject("Mobile Mailbox").AddComponent<MailBoxManager>();
        mobile.colorTypeDropdown = new GameObject("Type").AddComponent<MaterialDropdown>();
        mobile.colorDropdown = new GameObject("Colour").AddComponent<MaterialDropdown>();
        mobile.colorDropdown.gameObject.SetActive(false);
        mailbox.colorType = MailBoxElement.ColorType.PAINTED;
        mobile.SetElement(mailbox);
        Assert.Same(mailbox, mobile.mailBoxElement);
        Assert.Equal(1, mobile.colorTypeDropdown.currentlySelected);
        Assert.True(mobile.colorDropdown.gameObject.activeSelf);
    }

    /// <summary>
    /// Switches the currency to złoty and refreshes the price before reading the label, so the
    /// total includes the direct changes made by the calling test.
    /// </summary>
    static string PriceInZloty()
    {
        PlayerPrefs.SetString("CURRENCY", "PLN");
        Product.UpdatePrice();
        Engine.Run(0.2f);
        return TextOf("Price");
    }

    [Fact]
    public void P6_intercom_keypad_and_video_intercom_counts_change_the_price()
    {
        Open("PanelEditor");
        var intercom = (IntercomAnalogElement)Add(BaseElement.INTERCOM_ANALOG);
        intercom.intercoms = 2;
        Product.SetSelectedElement(intercom);
        Assert.Equal("2", TextOf("Intercoms Count"));
        // Up raises 2 to 3, and eight Down taps stop at 0 instead of going below it.
        Tap("Intercoms Up");
        Assert.Equal(3, intercom.intercoms);
        Assert.Equal("3", TextOf("Intercoms Count"));
        for (int i = 0; i < 8; i++) Tap("Intercoms Down");
        Assert.Equal(0, intercom.intercoms);
        Assert.Equal("0", TextOf("Intercoms Count"));

        var keypad = (KeypadAnalogElement)Add(BaseElement.KEYPAD_ANALOG);
        Product.SetSelectedElement(keypad);
        Find<Toggle>("Keypad Additional").isOn = true;
        Assert.True(keypad.aditionalKeypad);

        var video = (VideoIntercomAnalogElement)Add(BaseElement.VIDEO_INTERCOM_ANALOG);
        Product.SetSelectedElement(video);
        // The expected sum is 580 + 500 + 550 + 1200 = 2830.
        Set("Video Displays", 2);
        Assert.Equal(2, video.displays);
        // panel 580, intercom with no unifon 500, keypad 350 + 200, video intercom 900 + 2 x 150
        Assert.Equal("2830.00 zł", PriceInZloty());

        // The mobile intercom manager takes the count straight from the dropdown index once
        // updateElement runs, so index 4 gives four unifons. The mobile keypad manager writes its
        // checkbox back the same way.
        var mobile = new GameObject("Mobile Intercom").AddComponent<IntercomAnalogManager>();
        mobile.intercoms = mobile.gameObject.AddComponent<MaterialDropdown>();
        mobile.SetElement(intercom);
        mobile.intercoms.currentlySelected = 4;
        mobile.updateElement();
        Assert.Equal(4, intercom.intercoms);
        var mobileKeypad = new GameObject("Mobile Keypad").AddComponent<KeypadAnalogManager>();
        mobileKeypad.additionalKeypad = mobileKeypad.gameObject.AddComponent<MaterialCheckbox>();
        mobileKeypad.additionalKeypad.toggle = mobileKeypad.gameObject.AddComponent<Toggle>();
        mobileKeypad.SetElement(keypad);
        mobileKeypad.additionalKeypad.toggle.isOn = false;
        mobileKeypad.updateElement();
        Assert.False(keypad.aditionalKeypad);
    }

    [Fact]
    public void P7_a_text_part_takes_its_text_font_size_colours_and_backlight_and_survives_JSON()
    {
        PlayerPrefs.SetString("CURRENCY", "PLN");
        Open("PanelEditor");
        var text = (TextElement)Add(BaseElement.TEXT);
        text.setText("No 12");
        text.setFont("Roboto");
        text.setFontSize(10);
        text.SetColorType(TextElement.ColorType.PAINTED);
        text.SetPaintedColor("RAL 3020");
        Engine.Run(0.1f);
        Assert.Same(text.fontAssets[1], text.textMeshPro.font);
        Assert.Equal(new Color(204 / 255f, 6 / 255f, 5 / 255f), text.textMeshPro.color);
        // 5 letters of 0.6 em at 1 em: 3 x 1 bounds, so 30 cm x 10 cm
        Assert.Equal(30f, text.width, 3);
        Assert.Equal(10f, text.height, 3);
        // "No 12" at size 10 is 30 × 10 = 300 cm², so painting costs 50 + 300 + 40 = 390. A warm
        // backlight doubles the rate and drops the 40, giving 650.
        Assert.Equal(50 + 300 * 1 + 40, text.GetPrice());
        text.SetBacklight(TextElement.Backlight.BACKLIGHT);
        text.SetBacklightType(TextElement.BacklightType.WARM);
        Assert.Equal(50 + 300 * 2, text.GetPrice());
        Assert.Equal("Text (No 12)", text.GetElementName());

        var copy = (TextElement)Add(BaseElement.TEXT);
        // A JSON copy loaded into a second text part restores text, font, size and backlight, and
        // its price matches the original. Its colour comes out as the warm backlight colour, not
        // the painted RAL 3020.
        copy.LoadFromJSON(new JSONObject(text.GetJSON().ToString()));
        Engine.Run(0.1f);
        Assert.Equal(("No 12", "Roboto", 10f, TextElement.Backlight.BACKLIGHT), (copy.text, copy.font, copy.fontSize, copy.backlight));
        Assert.Equal(new Color(240 / 255f, 237 / 255f, 225 / 255f), copy.textMeshPro.color);
        Assert.Equal(text.GetPrice(), copy.GetPrice());
    }

    [Fact]
    public void P8_a_long_press_moves_a_part_and_overlaps_mark_it_wrong()
    {
        Open("PanelEditor");
        // Both new parts start at x = 0 and overlap, so the mailbox is flagged wrong and its
        // Status shows the Dragable's wrong material.
        var mailbox = Add(BaseElement.MAILBOX);
        var intercom = Add(BaseElement.INTERCOM_ANALOG);
        Engine.Run(0.1f);
        Assert.False(mailbox.IsCorrect());
        Assert.Same(mailbox.dragable.wrong, mailbox.transform.Find("Status").GetComponent<Renderer>().material);

        // After a 0.3 s hold and 0.2 s of movement, the intercom is still at x = 0 and the delete
        // bar is hidden. By 0.9 s the bar is shown, and only the later move carries the intercom
        // to x = 0.25 (25 cm). That clears the overlap and hides both status renderers.
        Hold(intercom, 0.3f);
        DragTo(0.25f, 0);
        Engine.Run(0.2f);
        Assert.Equal(0f, intercom.GetX(), 3);
        Assert.False(Named("Delete Bar").activeSelf);
        Engine.Run(0.4f);
        Assert.True(Named("Delete Bar").activeSelf);
        DragTo(0.25f, 0);
        Engine.Run(0.2f);
        Engine.Release();
        Engine.Run(0.1f);
        Assert.StartsWith("Intercom\nX=25 cm\nY=0 cm", intercom.GetDescription());
        Assert.True(mailbox.IsCorrect());
        Assert.True(intercom.IsCorrect());
        Assert.False(intercom.transform.Find("Status").GetComponent<Renderer>().enabled);

        // Dropping it at x = 0.4 marks it wrong through the InsideTrigger's wrong material, not
        // the Dragable's overlap material.
        Hold(intercom, 0.7f);
        DragTo(0.4f, 0);
        Engine.Run(0.2f);
        Engine.Release();
        Engine.Run(0.1f);
        Assert.False(intercom.IsCorrect());
        Renderer inside = intercom.transform.Find("Status").GetComponent<Renderer>();
        Assert.True(inside.enabled);
        Assert.Same(intercom.GetComponentInChildren<InsideTrigger>().wrong, inside.material);
    }

    [Fact]
    public void P9_dropping_a_part_on_the_delete_bar_removes_it_with_its_IP_keypad()
    {
        Open("PanelEditor");
        // The IP keypad is added right after the IP video intercom. Deleting the video intercom
        // takes the keypad with it, leaving only the mailbox.
        var video = Add(BaseElement.VIDEO_INTERCOM_IP);
        Add(BaseElement.KEYPAD_IP);
        var mailbox = Add(BaseElement.MAILBOX);
        Hold(video, 0.7f);
        Engine.SetPointerOverUI(Named("Delete Bar"));
        Engine.Run(0.1f);
        Assert.Equal(new Color32(255, 60, 60, 180), (Color32)Find<Image>("Delete Bar").color);
        Engine.Release();
        Engine.Run(0.5f);
        Assert.Equal(new[] { mailbox }, Product.elements.Cast<BaseElement>());
        Assert.Equal("Panel", TextOf("Title"));
        Assert.False(Named("Delete Bar").activeSelf);
        // 227.91 € is (580 + 400) / 4.3, the panel and mailbox that remain, and the IP video
        // button becomes usable again.
        Assert.Equal("227.91 €", TextOf("Price"));
        Assert.True(Find<Button>("Add IP Video Intercom").interactable);
    }

    [Fact]
    public void P11_the_description_lists_every_part()
    {
        Open("PanelEditor");
        Add(BaseElement.MAILBOX);
        ((IntercomAnalogElement)Add(BaseElement.INTERCOM_ANALOG)).intercoms = 2;
        Tap("Describe");
        Assert.True(Named("Description Panel").activeSelf);
        // Each block is a title line and key=value lines ending in a blank line. The panel block
        // comes first, then the parts in the order they were added.
        Assert.Equal("Panel\nWidth=70 cm\nHeight=40 cm\nDepth=10 cm\nColor type=STAINLESS_STEEL\n\n" +
            "Mailbox\nX=0 cm\nY=0 cm\nSize=WIDE\nColor type=STAINLESS_STEEL\n\nIntercom\nX=0 cm\nY=0 cm\nUnifons=2\n\n", TextOf("Description"));
    }

    [Fact]
    public void P12_the_order_summary_refuses_wrongly_placed_parts_and_lists_the_prices()
    {
        Open("PanelEditor");
        // The two new parts overlap at x = 0, so Summary is refused with a toast. Moving the
        // intercom to x = 2.5 removes the overlap.
        Add(BaseElement.MAILBOX);
        var intercom = Add(BaseElement.INTERCOM_ANALOG);
        Tap("Summary");
        Assert.Equal("Some elements are wrong positioned", ToastManager.last);
        Assert.False(Named("Order Summary").activeSelf);

        intercom.SetX(2.5f);
        Engine.Run(0.1f);
        Tap("Summary");
        Assert.True(Named("Order Summary").activeSelf);
        Assert.Equal(new[] { "Panel", "Mailbox", "Intercom" }, Texts("Summary Title"));
        // 400 and 620 zł show as 93.02 € and 144.19 €, each with a leading space, and the total is
        // 1600 / 4.3 = 372.09 €.
        Assert.Equal(new[] { " 134.88 €", " 93.02 €", " 144.19 €" }, Texts("Summary Price"));
        Assert.Equal("Total 372.09 €", TextOf("Summary Total"));
        Assert.True(Named("Order").activeSelf);

        // Reopening the summary with a zero total hides Order, so the button is checked against
        // totalPrice on each activation.
        Product.totalPrice = 0;
        Named("Order Summary").SetActive(false);
        Named("Order Summary").SetActive(true);
        Assert.False(Named("Order").activeSelf);
    }

    [Fact]
    public void P13_ordering_sends_the_project_with_its_picture_and_opens_the_cart()
    {
        // a portrait screen
        (Screen.width, Screen.height) = (720, 1280);
        // The finally block restores the landscape size even when an assertion fails, so the
        // screen after this test is landscape.
        try { OrderFromPanelEditor(); }
        finally { (Screen.width, Screen.height) = (1280, 720); }
        Assert.Equal(3, Product_ShippingClassOf(1.3f, 0.4f));
    }

    static void OrderFromPanelEditor()
    {
        // Width 130 gives 130 × 40 = 5200 cm²; at 0.1 that is 520, plus 300 makes 820, and the
        // mailbox's 400 brings it to 1220 zł, shown as 283.72 €.
        SignIn(5);
        Open("PanelEditor");
        Add(BaseElement.MAILBOX);
        Set("Width", 130);
        Tap("Summary");
        Tap("Order");
        Dialog dialog = DialogManager.current;
        Assert.Equal(("Added to cart", "Want go to cart?", "Go to cart"), (dialog.title, dialog.body, dialog.affirmativeText));
        Assert.True(Named("Toolbar").activeSelf);
        // Affirming loads the Mobile Menu scene with the cart screen open and resets "show_cart"
        // to 0. The cart entry's picture is a 400 × 400 texture even from this portrait screen.
        DialogManager.Affirm();
        Engine.Run(1.5f);
        Assert.Equal("Mobile Menu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.True(Named("Cart Screen").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("show_cart"));
        Assert.Equal(".PANEL", TextOf("Cart Title"));
        // 130 x 40 cm: 300 + 520, and the mailbox's 400
        Assert.Equal("283.72 €", TextOf("Cart Price"));
        Sprite picture = Find<Image>("Cart Image").sprite;
        Assert.Equal((400, 400), (picture.texture.width, picture.texture.height));
    }

    /// <summary>
    /// Reopens the editor so each size is measured on a new panel with no parts. Width and height
    /// are then set directly in scene units.
    /// </summary>
    static int Product_ShippingClassOf(float width, float height)
    {
        Open("PanelEditor");
        Panel.width = width;
        Panel.height = height;
        return Product.GetShippingClass();
    }

    [Fact]
    public void P13_the_shipping_class_takes_the_longer_side_as_width()
    {
        // Swapping 1.1 × 0.5 to 0.5 × 1.1 keeps class 2, so the longer side counts as the width.
        // The listed sizes give the classes in order.
        Assert.Equal(new[] { 1, 2, 2, 3, 4, 5 }, new[] { (0.4f, 0.9f), (1.1f, 0.5f), (0.5f, 1.1f), (1.4f, 0.8f), (2.3f, 0.8f), (1.0f, 0.9f) }
            .Select(s => Product_ShippingClassOf(s.Item1, s.Item2)));
    }

    [Fact]
    public void P14_the_side_camera_takes_over_and_gives_back_the_joint()
    {
        Open("PanelEditor");
        // The joint's body is kept so the test can check that Main View reattaches that same body
        // after Side View cleared it and switched to the side camera.
        Rigidbody body = Find<FixedJoint>("Side Camera").connectedBody;
        Tap("Side View");
        Assert.Null(Find<FixedJoint>("Side Camera").connectedBody);
        Assert.Same(Find<Camera>("Side Camera"), Camera.main);
        Assert.True(Find<Camera>("Side Camera").enabled);
        Assert.False(Find<Camera>("Main Camera").enabled);
        Tap("Main View");
        Assert.Same(body, Find<FixedJoint>("Side Camera").connectedBody);
        Assert.True(Find<Camera>("Main Camera").enabled);
        Assert.False(Find<Camera>("Side Camera").enabled);
    }

    [Fact]
    public void P15_information_shows_the_selected_part_type()
    {
        Open("PanelEditor");
        var mailbox = Add(BaseElement.MAILBOX);
        Product.SetSelectedElement(mailbox);
        // Info opens only the page for the selected part's type: "Information 1" for a mailbox.
        Tap("Info");
        Assert.Equal(new[] { "Information 1" }, Engine.Live.Where(o => o.name.StartsWith("Information ")).Select(o => o.name));
        Tap("Close Information");
        Assert.False(Named("Informations").activeSelf);

        Tap("Mailbox Help");
        Assert.True(Named("Mailbox Info").activeInHierarchy);
        // Close hides the panel after a delay: it is still active after 0.2 s and gone by 0.4 s,
        // together with the mailbox page.
        Find<ElementsInfoManager>("Elements Info").Close();
        Engine.Run(0.2f);
        Assert.True(Named("Elements Info").activeSelf);
        Engine.Run(0.2f);
        Assert.False(Named("Elements Info").activeSelf);
        Assert.False(Named("Mailbox Info").activeSelf);
    }

    [Fact]
    public void P16_in_the_3D_view_parts_are_not_dragged()
    {
        Open("PanelEditor");
        var mailbox = Add(BaseElement.MAILBOX);
        // With the 3D view on, a one-second hold and drag starts no part drag. The camera may be
        // dragged instead, and the mailbox stays at x = 0.
        Find<Toggle>("3D View").isOn = true;
        Assert.True(Product.view3D);
        Hold(mailbox, 1);
        DragTo(0.2f, 0);
        Engine.Run(0.2f);
        Assert.False(mailbox.dragable.dragging);
        Assert.True(Product.CanDragCamera());
        Engine.Release();
        Assert.Equal(0f, mailbox.GetX(), 3);
    }

    [Fact]
    public void P17_the_rotation_view_fits_the_panel_and_goes_back()
    {
        Open("PanelEditor");
        // Rotate View sets a 40° field of view, hides the main camera and toolbar, and shows the
        // watermark. Reset Rotation zeroes the sphere's angles. Rotation Back returns the camera
        // to where it was before Rotate View.
        Set("Width", 150);
        var rotation = Find<RotationCameraManager>("Rotation Camera Manager");
        Vector3 before = rotation.aroundCamera.transform.position;
        Tap("Rotate View");
        Assert.Equal(40f, rotation.aroundCamera.GetComponent<Camera>().fieldOfView, 3);
        Assert.True(rotation.aroundCamera.activeSelf);
        Assert.False(Named("Main Camera").activeSelf);
        Assert.False(Named("Toolbar").activeSelf);
        Assert.True(Named("Watermark").activeSelf);
        rotation.sphere.localEulerAngles = new Vector3(0, 90, 0);
        rotation.aroundCamera.transform.position = new Vector3(1, 2, 3);
        Tap("Reset Rotation");
        Assert.Equal(Vector3.zero, rotation.sphere.localEulerAngles);
        Tap("Rotation Back");
        Assert.Equal(before, rotation.aroundCamera.transform.position);
        Assert.True(Named("Main Camera").activeSelf);
        Assert.True(Named("Toolbar").activeSelf);
        Assert.False(Named("Rotation Back").activeSelf);
    }

    [Fact]
    public void P18_the_AR_view_clones_the_panel_onto_both_targets_without_editing_parts()
    {
        Open("PanelEditor");
        Add(BaseElement.MAILBOX);
        // AR View copies the holder under each target as "Holder(Clone)", raised by 0.06, with no
        // Dragable or Status components. The panel sits at the target's origin, and the second
        // target's copy also has no FixedJoint.
        Tap("AR View");
        foreach (string target in new[] { "Target Holder 1", "Target Holder 2" })
        {
            GameObject clone = Named(target).GetComponentsInChildren<Transform>().Select(t => t.gameObject).Single(o => o.name == "Holder(Clone)");
            Assert.Single(clone.GetComponentsInChildren<MailBoxElement>());
            Assert.Empty(clone.GetComponentsInChildren<Dragable>());
            Assert.Empty(clone.GetComponentsInChildren<Status>());
            Assert.Equal(new Vector3(0, 0.06f, 0), clone.transform.localPosition);
            Assert.Equal(Vector3.zero, Named(target).GetComponentsInChildren<PanelElement>().Single().transform.localPosition);
        }
        Assert.Empty(Named("Target Holder 2").GetComponentsInChildren<FixedJoint>());
        Assert.False(Named("Quarolin Panel Holder").activeSelf);
        Assert.True(Named("AR Camera").activeSelf);
        Assert.False(Find<Camera>("Main Camera").enabled);
        Assert.True(Named("AR Back").activeSelf);

        // After AR Back, one Dragable is still in the holder, so the original parts kept their
        // editing components.
        Tap("AR Back");
        Assert.True(Named("Quarolin Panel Holder").activeSelf);
        Assert.True(Find<Camera>("Main Camera").enabled);
        Assert.True(Named("Toolbar").activeSelf);
        Assert.Single(Named("Holder").GetComponentsInChildren<Dragable>());

        // ClearHolderForAR removes the panel's children and every Dragable and Status from the
        // holder.
        Find<QuarolinPanelHolder>("Quarolin Panel Holder").ClearHolderForAR();
        Engine.Run(0.1f);
        Assert.Equal(0, Panel.transform.childCount);
        Assert.Empty(Named("Holder").GetComponentsInChildren<Dragable>());
        Assert.Empty(Named("Holder").GetComponentsInChildren<Status>());

        // with no front panel, the second holder's copy still loses its joint
        Open("PanelEditor");
        // With frontPanelCube cleared, the AR view still runs without errors and the second copy
        // still has no joint.
        Find<ARManager>("AR Manager").frontPanelCube = null;
        Tap("AR View");
        Assert.Empty(Named("Target Holder 2").GetComponentsInChildren<FixedJoint>());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void P19_the_wheel_and_a_pinch_zoom_within_limits()
    {
        Open("PanelEditor");
        Camera camera = Find<Camera>("Main Camera");
        // A scroll of 0.5 sets the size to 0.5, and a scroll of 5 stops at the lower limit of 0.1.
        // A pinch of -500 then raises it by 0.5 to 0.6, and twelve pinches of -900 stop at the
        // upper limit of 9.
        UnityEngine.Input.Scroll(0.5f);
        Engine.Frame();
        Assert.Equal(0.5f, camera.orthographicSize, 3);
        UnityEngine.Input.Scroll(5);
        Engine.Frame();
        Assert.Equal(0.1f, camera.orthographicSize, 3);
        UnityEngine.Input.Pinch(-500);
        Engine.Frame();
        Assert.Equal(0.6f, camera.orthographicSize, 3);
        for (int i = 0; i < 12; i++)
        {
            UnityEngine.Input.Pinch(-900);
            Engine.Frame();
        }
        Assert.Equal(9f, camera.orthographicSize, 3);
    }

    [Fact]
    public void P20_menus_open_one_at_a_time_and_the_return_asks_first()
    {
        Open("PanelEditor");
        // Opening the elements menu closes the main menu. Close Menus hides the elements panel and
        // clears its isOpen flag.
        Tap("Open Menu");
        Assert.True(Named("Menu Panel").activeSelf);
        Assert.True(Find<Menu>("Menu").button.iconClose.activeSelf);
        Assert.False(Find<Menu>("Menu").button.iconOpen.activeSelf);
        Tap("Open Elements Menu");
        Assert.False(Named("Menu Panel").activeSelf);
        Assert.True(Named("Elements Menu Panel").activeSelf);
        Assert.True(Named("Elements Menu Background").activeSelf);
        Tap("Close Menus");
        Assert.False(Named("Elements Menu Panel").activeSelf);
        Assert.False(Find<Menu>("Elements Menu").isOpen);

        Tap("Open Menu");
        // In the "Unsaved changes will be lost" dialog, affirming keeps the editor open and
        // dismissing leaves for the Mobile Menu.
        Tap("Return To Menu");
        Assert.Equal("Unsaved changes will be lost", DialogManager.current.body);
        DialogManager.Affirm();
        Engine.Run(0.2f);
        Assert.Equal("PanelEditor", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Tap("Return To Menu");
        DialogManager.Dismiss();
        Engine.Run(0.2f);
        Assert.Equal("Mobile Menu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void P21_the_guide_pages_and_its_opt_out()
    {
        Open("PanelEditor");
        // The guide starts at 1/4 with no Back button, and Next disappears on page 4. Ticking
        // "Dont Show More" keeps the guide hidden on the next Open.
        Assert.Equal("1/4", TextOf("Guide Counter"));
        Assert.False(Named("Guide Back").activeSelf);
        for (int i = 0; i < 3; i++) Tap("Guide Next");
        Assert.Equal("4/4", TextOf("Guide Counter"));
        Assert.False(Named("Guide Next").activeSelf);
        Assert.True(Named("Guide Page 4").activeSelf);
        Tap("Guide Back");
        Assert.Equal("3/4", TextOf("Guide Counter"));
        Find<Toggle>("Dont Show More").isOn = true;
        Open("PanelEditor");
        Assert.False(Named("Guide").activeSelf);
    }

    [Fact]
    public void P22_the_older_property_panels_resize_their_objects()
    {
        Open("PanelEditor");
        // Selecting the old panel opens tab page 1 and reads its scale into the sliders: x 0.5
        // gives width 50, and z 0.25 gives height 25.
        Tap("Open Old Properties");
        GameObject oldPanel = Named("Old Panel");
        oldPanel.transform.localScale = new Vector3(0.5f, 1, 0.25f);
        Tap("Old Select Panel");
        var props = Find<PropertisManager>("Old Properties");
        Assert.Equal((1, true, false), (props.tabview.currentPage, props.panelPanel.activeSelf, props.panelCamera.activeSelf));
        Assert.Equal((50f, 25f), (Find<Slider>("Old Width Slider").value, Find<Slider>("Old Height Slider").value));
        // Applying width 120 sets the x scale to 1.2 and leaves y and z alone. The resize slider
        // sets the resize object's x scale directly.
        Set("Old Width Slider", 120);
        Tap("Old Apply");
        Assert.Equal(new Vector3(1.2f, 1, 0.25f), oldPanel.transform.localScale);
        Set("Old Resize Width Slider", 2);
        Assert.Equal(2f, props.resize.transform.localScale.x, 3);

        var back = oldPanel.GetComponent<BackPanelElement>();
        // BackPanelElement takes the object's x and y scale from width and height and leaves z at
        // 0.25. Depth 0.2 goes to the inner box, which is 6 cm smaller in width and height.
        back.SetWidth(1);
        back.SetHeight(0.5f);
        back.SetDepth(0.2f);
        Assert.Equal(new Vector3(0.94f, 0.44f, 0.2f), back.box.transform.localScale);
        Assert.Equal(new Vector3(1, 0.5f, 0.25f), oldPanel.transform.localScale);
        var material = new Material();
        oldPanel.AddComponent<Renderer>();
        // SetColor puts the given material on the object's Renderer.
        back.SetColor(material);
        Assert.Same(material, oldPanel.GetComponent<Renderer>().material);
    }
}
