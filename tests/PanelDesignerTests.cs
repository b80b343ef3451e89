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

    static BaseElement Add(int type)
    {
        BaseElement e = Product.AddElement(type);
        Product.UpdatePrice();
        Engine.Run(0.5f);
        return e;
    }

    static void Hold(BaseElement part, float seconds)
    {
        Engine.Press(part.gameObject);
        Engine.Run(seconds);
    }

    static void DragTo(float x, float y) => Engine.MovePointer(Engine.ScreenPoint(new Vector3(x, y, 0)));

    [Fact]
    public void P10_price_is_the_panel_plus_its_parts_in_the_chosen_currency()
    {
        PlayerPrefs.SetString("CURRENCY", "PLN");
        Open("PanelEditor");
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
        Assert.Equal(-0.2f, ((BaseElement)Product.elements[0]).GetX(), 3);
    }

    [Fact]
    public void P2_parts_are_made_under_the_holder_within_their_limits_and_the_buttons_grey_out()
    {
        Open("PanelEditor");
        Tap("Add Mailbox");
        Tap("Add Mailbox");
        Tap("Add Intercom");
        for (int i = 0; i < 6; i++) Tap("Add Text");
        Assert.Equal(new[] { 1, 1, 5 }, new[] { 1, 3, 2 }.Select(Product.ExistsElement));
        var mailbox = (BaseElement)Product.elements[0];
        Assert.Equal("Holder", mailbox.transform.parent.name);
        Assert.Same(Product, mailbox.GetComponent<SelectableElement>().quarolinPanelManager);
        Assert.Same(Product.deleteBar, mailbox.GetComponent<Dragable>().deleteBar);
        Assert.Equal(new[] { "Add Mailbox", "Add Text", "Add Intercom", "Add Analog Video Intercom", "Add IP Video Intercom" },
            Engine.Live.Where(o => o.GetComponent<Button>() is Button b && !b.interactable).Select(o => o.name));
        foreach (int type in new[] { 4, 5, 6, 7 }) Assert.NotNull(Product.AddElement(type));
        Assert.Null(Product.AddElement(8));
    }

    [Fact]
    public void P3_tapping_a_part_shows_its_properties_only()
    {
        Open("PanelEditor");
        BaseElement intercom = Add(BaseElement.INTERCOM_ANALOG);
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
        I2.Loc.LocalizationManager.CurrentLanguage = "Polish";
        Product.SetSelectedElement(intercom);
        Assert.Equal("Domofon", TextOf("Title"));
    }

    [Fact]
    public void P3_the_mobile_elements_manager_unlocks_the_extra_tab_for_the_mailbox()
    {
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
        Assert.False(mailboxManager.gameObject.activeSelf);

        var keypad = new GameObject("Keypad").AddComponent<KeypadAnalogElement>();
        keypad.elementType = BaseElement.KEYPAD_ANALOG;
        keypad.aditionalKeypad = true;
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
        Set("Width", 90);
        Set("Depth", 30);
        Assert.Equal(new Vector3(0.9f, 0.4f, 1), Panel.transform.localScale);
        Assert.Equal(new Vector3(0.84f, 0.34f, 0.3f), Panel.box.transform.localScale);
        Assert.Equal("85cm x 35cm x 30cm", TextOf("Whole Dimensions"));
        Assert.Equal("90cm x 40cm x 30cm", TextOf("Panel Dimensions"));
        Set("Layout", 1);
        Set("Width", 120);
        Assert.Equal(1.2f, Panel.height, 3);
        Assert.Equal(0.9f, Panel.width, 3);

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
        Set("Panel Color Type", 0);
        Assert.Same(Panel.stainlessSteelMaterial, Panel.GetComponent<Renderer>().material);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void P5_the_mailbox_follows_its_size_and_colours()
    {
        Open("PanelEditor");
        var mailbox = (MailBoxElement)Add(BaseElement.MAILBOX);
        Product.SetSelectedElement(mailbox);
        Set("Mailbox Size", 1);
        Assert.True(mailbox.slim3DModel.activeSelf);
        Assert.False(mailbox.wide3DModel.activeSelf);
        Set("Mailbox Color Type", 1);
        Set("Mailbox Color", 1);
        Assert.Equal("RAL 7016", mailbox.paintedColor);
        Assert.Same(mailbox.customlMaterial, mailbox.slim3DModel.GetComponent<Renderer>().material);
        Assert.Same(mailbox.dragable.drag, mailbox.transform.Find("Status").GetComponent<Renderer>().material);
        // 400 + 100 + 50 for painting, and the panel's 580
        Assert.Equal("1130.00 zł", PriceInZloty());
        Set("Mailbox Color Type", 2);
        Assert.True(Named("Mailbox Custom Color").activeSelf);
        Assert.Same(mailbox.customlMaterialRandom, mailbox.slim3DModel.GetComponent<Renderer>().material);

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
        Product.SetSelectedElement(intercom);
        Tap("Intercoms Up");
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
        Set("Video Displays", 2);
        Assert.Equal(2, video.displays);
        // panel 580, intercom with no unifon 500, keypad 350 + 200, video intercom 900 + 2 x 150
        Assert.Equal("2830.00 zł", PriceInZloty());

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
        Assert.Equal(50 + 300 * 1 + 40, text.GetPrice());
        text.SetBacklight(TextElement.Backlight.BACKLIGHT);
        text.SetBacklightType(TextElement.BacklightType.WARM);
        Assert.Equal(50 + 300 * 2, text.GetPrice());
        Assert.Equal("Text (No 12)", text.GetElementName());

        var copy = (TextElement)Add(BaseElement.TEXT);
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
        var mailbox = Add(BaseElement.MAILBOX);
        var intercom = Add(BaseElement.INTERCOM_ANALOG);
        Engine.Run(0.1f);
        Assert.False(mailbox.IsCorrect());
        Assert.Same(mailbox.dragable.wrong, mailbox.transform.Find("Status").GetComponent<Renderer>().material);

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
        Assert.Equal(0.25f, intercom.GetX(), 3);
        Assert.True(mailbox.IsCorrect());
        Assert.True(intercom.IsCorrect());
        Assert.False(intercom.transform.Find("Status").GetComponent<Renderer>().enabled);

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
        Assert.Equal("227.91 €", TextOf("Price"));
        Assert.True(Find<Button>("Add IP Video Intercom").interactable);
    }
}
