/*
 * Drives the number editor scene end to end: each test opens "NumberEditor" and works it through
 * taps, sliders, input fields and pointer gestures. It then checks the QuarolinNumberManager's
 * elements, the selection, the size and price labels, and what is saved or sent to the server.
 * Product and Number(i) look the manager up again on every use, so they follow whatever scene the
 * last Open loaded. The PlayerPrefs key "project_id" picks the saved project the next Open
 * restores, so tests set it before opening.
 */
using MaterialUI;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class NumberDesignerTests : Job
{
    static QuarolinNumberManager Product => Find<QuarolinNumberManager>("Number Manager");
    /// <summary>
    /// Casts to NumberTextElement2, so it throws if the element at index i is of another kind.
    /// </summary>
    static NumberTextElement2 Number(int i) => (NumberTextElement2)Product.elements[i];

    /// <summary>
    /// Setting the text is followed by invoking onEndEdit with the same string, the event a user
    /// fires on leaving the field. Half a second then runs so the result can reach the element and
    /// the labels.
    /// </summary>
    static void Type(string field, string text)
    {
        var f = Find<InputField>(field);
        f.text = text;
        f.onEndEdit.Invoke(text);
        Engine.Run(0.5f);
    }

    [Fact]
    public void N1_an_empty_project_has_one_number_and_a_saved_one_is_restored()
    {
        Open("NumberEditor");
        Assert.Single(Product.elements);
        Assert.Equal("1", Number(0).text);
        Assert.Equal("Number", TextOf("Title"));

        // The key stays set for every later Open in this method until it is overwritten below.
        PlayerPrefs.SetString("project_id", "2");
        Open("NumberEditor");
        Assert.Single(Product.elements);
        Assert.Equal(("12", 40f, "RAL 9005"), (Number(0).text, Number(0).fontSize, Number(0).paintedColor));
        Assert.Equal("12", Number(0).GetComponent<TextMeshPro>().text);
        Assert.Equal(2f, Number(0).GetY(), 3);

        // a project saved with every number deleted
        var form = new System.Net.Http.FormUrlEncodedContent(new System.Collections.Generic.Dictionary<string, string> {
            ["id"] = "9", ["json"] = "{\"Elements\":[]}", ["title"] = "Empty", ["type"] = "number", ["favourite"] = "0" });
        // Posts a project whose Elements array is empty and reads the new id out of the server's
        // JSON reply. The reopen below then loads a project that really was saved with no numbers.
        string saved = new System.Net.Http.HttpClient().PostAsync(ServerAPI.SERVER_URL + "projects/addProject2.json", form).Result.Content.ReadAsStringAsync().Result;
        PlayerPrefs.SetString("project_id", new JSONObject(saved)["id"].str);
        Open("NumberEditor");
        // Zero elements rather than one: an empty saved list stays empty instead of getting the
        // one-number default, and loading it logs no errors.
        Assert.Empty(Product.elements);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void N2_numbers_are_added_selected_and_limited_to_ten()
    {
        Open("NumberEditor");
        // Ten taps give ten numbers, and the newest one, index 9, ends up selected and shown in
        // the property panel.
        for (int i = 0; i < 10; i++) Tap("Add Number");
        Assert.Equal(10, Product.ExistsElement(BaseElement.NUMBER_TEXT));
        Assert.Same(Number(9), Product.selectedElement1);
        Assert.Same(Number(9), Find<NumberTextManagerWeb>("Number Properties").textElement);
        Assert.Equal(2f, Number(9).transform.position.y, 3);
        // A new number is wired to this manager for selection and to the manager's delete bar for
        // dragging, which the drag-to-delete tests rely on.
        Assert.Same(Product, Number(9).GetComponent<SelectableNumberElement>().quarolinNumberManager);
        Assert.Same(Product.deleteBar, Number(9).GetComponent<Dragable>().deleteBar);
    }

    [Fact]
    public void N3_editing_the_number_updates_its_size_label_colour_and_price()
    {
        Open("NumberEditor");
        Type("Number Text", "12");
        Set("Number Size", 60);
        // Text "12" at size 60 is 72 cm wide, 1.2 times the size, with the height equal to the
        // size. For the price, 72 × 60 = 4320 cm², and 4320 × 0.06 = 259.2; adding 80 and 50 gives
        // 389.2, shown as 389.
        Assert.Equal("72 cm x 60 cm", TextOf("Size"));
        // 80 + 72 x 60 cm at 0.06 + 50 for painting
        Assert.Equal("389 zł", TextOf("Price"));
        Set("Number Font", 2);
        Assert.Same(Number(0).fontAssets[2], Number(0).GetComponent<TextMeshPro>().font);
        Set("Number Color", 3);
        Assert.Equal(new Color(204 / 255f, 6 / 255f, 5 / 255f), Number(0).GetComponent<TextMeshPro>().color);
        // Colour type 0 turns the text plain grey and lowers the price from 389 to 296.
        Set("Number Color Type", 0);
        Assert.Equal(Color.gray, Number(0).GetComponent<TextMeshPro>().color);
        Assert.Equal("296 zł", TextOf("Price"));
        Set("Number Color Type", 2);
        Assert.True(Named("Number Custom Color").activeSelf);
        Type("Number Custom Color", "RAL 5010");
        Assert.Equal(new Color(14 / 255f, 41 / 255f, 75 / 255f), Number(0).GetComponent<TextMeshPro>().color);
        // An input that is not a known RAL name gives white text, yet the colour type stays CUSTOM
        // instead of falling back to another type.
        Type("Number Custom Color", "no colour");
        Assert.Equal(Color.white, Number(0).GetComponent<TextMeshPro>().color);
        Assert.Equal(NumberTextElement2.ColorType.CUSTOM, Number(0).colorType);
    }

    [Fact]
    public void N4_a_saved_number_project_is_ordered_with_its_price_and_shipping_class()
    {
        // Signs in as user 4, the same user whose cart the server request below reads back with
        // userId=4.
        SignIn(4);
        PlayerPrefs.SetString("project_id", "6");
        Open("NumberEditor");
        // A press and immediate release selects the second number, "A", so the size slider edits
        // it and not the "5".
        Engine.Press(Number(1).gameObject);
        Engine.Release();
        Set("Number Size", 100);
        // Raising "A" to 100 cm puts the project in shipping class 2, which the cart entry must
        // carry.
        Assert.Equal(2, Product.GetShippingClass());
        Tap("Summary");
        // 80 + 60 x 100 cm at 0.06, and 50 for painting; the 40 cm "5" costs 187
        Assert.Equal(new[] { "Number (5)", "Number (A)" }, Texts("Summary Title"));
        // For the price, 60 × 100 = 6000 cm², and 6000 × 0.06 = 360; with 80 and 50 that makes
        // 490, and the "5" adds 187 for 677. 157.44 € is 677 / 4.3, like the other euro amounts
        // asserted here, while the cart stores 677 itself.
        Assert.Equal("Total 157.44 €", TextOf("Summary Total"));
        Tap("Order");
        DialogManager.Affirm();
        Engine.Run(1.5f);
        Assert.Equal((".NUMBER", "157.44 €"), (TextOf("Cart Title"), TextOf("Cart Price")));
        string cart = new System.Net.Http.HttpClient().GetStringAsync(ServerAPI.SERVER_URL + "cart/get.json?userId=4").Result;
        Assert.Contains("\"price\":677,\"shipping\":2", cart);

        // Reopening from the cart gives back "5" and "A", with "A" still at size 100 and the total
        // at 677. So the project stored with the order holds the edit made just before ordering.
        Tap("Open Project");
        Engine.Run(1);
        Assert.Equal(new[] { "5", "A" }, Product.elements.Cast<NumberTextElement2>().Select(e => e.text));
        Assert.Equal((100f, 677f), (Number(1).fontSize, Product.GetTotalPrice()));
    }

    [Fact]
    public void N4_shipping_classes_and_descriptions()
    {
        Open("NumberEditor");
        Product.AddElementGUI(BaseElement.NUMBER_TEXT);
        Engine.Run(0.5f);
        Number(1).SetText("7");
        // Heights 92, 120, 150, 240 and 241 cm give classes 1 to 5. 240 still gives 4 while 241
        // gives 5, so 240 falls in the lower class. The lambda writes the height field directly,
        // without the slider.
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, new[] { 92f, 120f, 150f, 240f, 241f }.Select(h => { Number(1).height = h; return Product.GetShippingClass(); }));
        // The slider sets the height in cm. The description reports y=200 cm for the y of 2 that a
        // new number gets in N2, which is 100 cm per scene unit.
        Set("Number Size", 70);
        Assert.Equal(70f, Number(1).height, 3);
        Assert.StartsWith("Number\nX=0 cm\ny=200 cm\nWidth=42", Number(1).GetDescription());
        Assert.EndsWith(" cm\nHeight=70 cm\nSize=70\nFont=Arial\nText=7\nColor type=PAINTED\nPainting color=RAL 9005\n", Number(1).GetDescription());
        // The combined description is each element's description in list order, each followed by
        // one extra newline.
        Assert.Equal(Number(0).GetDescription() + "\n" + Number(1).GetDescription() + "\n", Product.GetAllDescriptions());
    }

    [Fact]
    public void N5_a_number_is_selected_dragged_and_deleted()
    {
        Open("NumberEditor");
        Product.AddElementGUI(BaseElement.NUMBER_TEXT);
        Engine.Run(0.5f);
        NumberTextElement2 first = Number(0);
        // A 0.8 s hold selects the number and starts a drag. Moving the pointer to the screen
        // point of world (1, -1, 0) then puts the number exactly there.
        Engine.Press(first.gameObject);
        Engine.Run(0.8f);
        Assert.Same(first, Product.selectedElement1);
        Engine.MovePointer(Engine.ScreenPoint(new Vector3(1, -1, 0)));
        Engine.Run(0.2f);
        Assert.Equal(new Vector3(1, -1, 0), first.transform.position);
        // Releasing over the delete bar destroys the number. Unity's overloaded == reports a
        // destroyed object as null, which first == null checks. The price label then shows the one
        // number left.
        Engine.SetPointerOverUI(Named("Delete Bar"));
        Engine.Release();
        Engine.Run(1);
        Assert.Single(Product.elements);
        Assert.True(first == null);
        Assert.Equal(Number(0).GetPrice() + " zł", TextOf("Price"));
    }

    [Fact]
    public void N6_the_letter_text_makes_draggable_letters()
    {
        Open("NumberEditor");
        // This element builds two child objects for "12", each a LetterDragable with a
        // BoxCollider. Its VText font name gets ".ttf" added to the font passed in.
        GameObject go = Named("Letter Number");
        var e = go.GetComponent<NumberTextElement>();
        e.SetText("12");
        e.SetTextSize(40);
        e.setFont("Roboto");
        Engine.Run(0.3f);
        Assert.Equal(2, go.transform.childCount);
        Assert.All(go.GetComponentsInChildren<LetterDragable>(), l => Assert.NotNull(l.GetComponent<BoxCollider>()));
        Assert.Equal(("Roboto.ttf", 48f, 40f), (go.GetComponent<VTextInterface>().parameter.Fontname, e.width, e.height));
        e.SetPaintedColor("RAL 3020");
        Assert.Equal(new Color(204 / 255f, 6 / 255f, 5 / 255f), go.transform.GetChild(0).GetComponent<Renderer>().material.color);
        // 80 + 48 x 40 cm at the custom rate 0.08, without backlight
        Assert.Equal(233, e.GetPrice());
        // For the price without backlight, 48 × 40 = 1920 cm², and 1920 × 0.08 = 153.6; adding 80
        // gives 233.6, truncated to 233. A warm backlight uses 0.06 instead: (int)115.2 = 115, so
        // 80 + 115 = 195.
        e.SetBacklight(NumberTextElement.Backlight.BACKLIGHT);
        e.SetBacklightType(NumberTextElement.BacklightType.WARM);
        Assert.Equal(80 + (int)(1920 * 0.06f), e.GetPrice());
        Assert.Equal(new Color32(255, 232, 150, 255), (Color32)go.transform.GetChild(1).GetComponent<Renderer>().material.color);

        GameObject letter = go.transform.GetChild(0).gameObject;
        // The press targets one letter, but the hold selects the letter's parent element. Moving
        // the pointer by (1, 0.5) from the letter shifts the whole parent by that offset.
        Engine.Press(letter);
        Engine.Run(0.8f);
        Assert.True(letter.GetComponent<LetterDragable>().isDraggableValue);
        Assert.Same(e, Product.selectedElement1);
        Vector3 start = go.transform.position;
        Engine.MovePointer(Engine.ScreenPoint(letter.transform.position + new Vector3(1, 0.5f, 0)));
        Engine.Run(0.1f);
        Assert.Equal(start + new Vector3(1, 0.5f, 0), go.transform.position);
        // The JSON is taken before the element is deleted. It is loaded into the "Letter Number"
        // of a freshly opened scene, which rebuilds two letters from the saved text.
        string json = e.GetJSON().ToString();
        Engine.SetPointerOverUI(Named("Delete Bar"));
        Engine.Release();
        Engine.Run(0.1f);
        Assert.True(go == null);

        Open("NumberEditor");
        var copy = Find<NumberTextElement>("Letter Number");
        copy.LoadFromJSON(new JSONObject(json));
        Engine.Run(0.5f);
        Assert.Equal(("12", "Roboto", NumberTextElement.Backlight.BACKLIGHT, 2), (copy.text, copy.font, copy.backlight, copy.transform.childCount));
    }

    [Fact]
    public void N6_the_text_mesh_number_drags_and_takes_text_font_size_colours_and_JSON()
    {
        Open("NumberEditor");
        var e = Find<NumberNewTextElement>("Mesh Number");
        // A one-second hold and move drags the mesh number to world (2, 1, 0) without logging
        // errors.
        Engine.Press(e.gameObject);
        Engine.Run(1);
        Engine.MovePointer(Engine.ScreenPoint(new Vector3(2, 1, 0)));
        Engine.Run(0.1f);
        Engine.Release();
        Engine.Run(0.1f);
        Assert.Equal(new Vector3(2, 1, 0), e.transform.position);
        Assert.Empty(Engine.Errors);
        e.SetText("12");
        e.setFontSize(20);
        e.setFont("Bebas");
        e.SetColorType(NumberNewTextElement.ColorType.PAINTED);
        e.SetPaintedColor("RAL 3020");
        Engine.Run(0.1f);
        Assert.Same(e.fontAssets[2], e.textMeshPro.font);
        Assert.Equal(new Color(204 / 255f, 6 / 255f, 5 / 255f), e.textMeshPro.color);
        // "12" at size 20 is 24 × 20 cm. The box collider's x and y are those cm values divided by
        // 10 (2.4, 2), with a depth of 0.5.
        Assert.Equal((24f, 20f), (e.width, e.height));
        Assert.Equal(new Vector3(2.4f, 2, 0.5f), e.boxColider.size);
        // the "text" product: 50 + 24 x 20 cm at 1 for painting
        Assert.Equal(530, e.GetPrice());
        // For the price, 24 × 20 = 480 cm², so 50 + 480 = 530 when painted. A cold backlight
        // doubles the rate, 50 + 960 = 1010, and turns the text white.
        e.SetBacklight(NumberNewTextElement.Backlight.BACKLIGHT);
        e.SetBacklightType(NumberNewTextElement.BacklightType.COLD);
        Assert.Equal(50 + 480 * 2, e.GetPrice());
        Assert.Equal(Color.white, e.textMeshPro.color);
        string json = e.GetJSON().ToString();

        Open("NumberEditor");
        var copy = Find<NumberNewTextElement>("Mesh Number");
        copy.LoadFromJSON(new JSONObject(json));
        Engine.Run(0.1f);
        // The reload restores text, font, size and backlight, and the copy's price of 1010 shows
        // that the backlight rate came back too.
        Assert.Equal(("12", "Bebas", 20f, NumberNewTextElement.Backlight.BACKLIGHT), (copy.text, copy.font, copy.fontSize, copy.backlight));
        Assert.Equal(1010, copy.GetPrice());
    }
}
