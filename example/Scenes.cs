// What the scene files hold, made from the real classes: the objects, their components, the
// inspector's values, the controls' wiring (persistent listeners, as a scene file keeps them) and
// the prefabs the managers instantiate. Art is a blank placeholder.
using System;
using System.IO;
using MaterialUI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

/// <summary>
/// Builds the app's four scenes in code, setting each object's components and inspector values as a
/// scene file would hold them. Register must run first: it finds the Resources folder, loads the
/// localization terms and maps each scene name to its builder in Engine.Scenes. Controls are wired
/// with persistent listeners that name a target object, a method string and any stored arguments.
/// Rows and parts that managers spawn at runtime are built with Engine.NewPrefab and handed to the
/// managers' prefab fields. Both editors share Services, Ral, Part, Properties, Summary, Menus and
/// Guide, so a change to one of those reaches both.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Null until Register sets it, so Res, and every builder that reads JSON through it, depends
    /// on Register having run.
    /// </summary>
    public static string ResourcesDir;
    /// <summary>
    /// The same array instance goes to every element's paintedColors. NumberEditor takes index 0
    /// and index 3 as default painted colors, so reordering the entries changes those defaults.
    /// </summary>
    public static readonly string[] PaintedColors = { "RAL 9005", "RAL 7016", "RAL 9016", "RAL 3020", "RAL 5010", "RAL 6005" };
    /// <summary>
    /// Each text element gets this same array together with three new TMP_FontAsset objects, one
    /// per entry in the same order. Fonts[0] is the default font everywhere.
    /// </summary>
    public static readonly string[] Fonts = { "Arial", "Roboto", "Bebas" };

    public static void Register()
    {
        // Walks up from the executable's folder until a folder holding Resources is found. At the
        // root Path.GetDirectoryName returns null, so if no ancestor has Resources, the next
        // Path.Combine throws instead of looping forever.
        string dir = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(dir, "Resources"))) dir = Path.GetDirectoryName(dir);
        ResourcesDir = Path.Combine(dir, "Resources");
        // Loaded once here, before any builder runs, from terms.json in the folder found above.
        I2.Loc.LocalizationManager.LoadTerms(Res("terms.json"));
        // These keys must stay equal to the strings the buttons pass to LoadScene, such as "Mobile
        // Menu" and "PanelEditor".
        Engine.Scenes["Start Mobile"] = StartMobile;
        Engine.Scenes["Mobile Menu"] = MobileMenu;
        Engine.Scenes["PanelEditor"] = PanelEditor;
        Engine.Scenes["NumberEditor"] = NumberEditor;
    }

    /// <summary>
    /// Reads the whole file from disk on every call, with no caching, so each scene that builds
    /// Services or Ral reads pricing.json or ral.json again.
    /// </summary>
    public static string Res(string file) => File.ReadAllText(Path.Combine(ResourcesDir, file));

    // ---- helpers ----
    public static GameObject Go(string name, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        // Passing false keeps the child's local transform as set instead of adjusting it to keep a
        // world pose. Positions and scales set later are therefore relative to the parent.
        if (parent != null) g.transform.SetParent(parent.transform, false);
        // Screens, panels and templates that start hidden are created with active false. Buttons
        // or managers show them later.
        g.SetActive(active);
        return g;
    }

    public static T Add<T>(GameObject g) where T : Component => g.AddComponent<T>();

    /// <summary>
    /// The text defaults to empty. Labels whose text a manager fills, such as titles and prices,
    /// are left that way.
    /// </summary>
    public static Text Label(string name, GameObject parent, string text = "")
    {
        var t = Add<Text>(Go(name, parent));
        t.text = text;
        return t;
    }

    /// <summary>
    /// The method name and args are stored as one persistent listener, as a scene file records an
    /// OnClick entry. Every call in this file passes a target. Further listeners on the returned
    /// button are appended after this one and run after it.
    /// </summary>
    public static Button Button(string name, GameObject parent, UnityEngine.Object target, string method, params object[] args)
    {
        var b = Add<Button>(Go(name, parent));
        if (target != null) b.onClick.AddPersistentListener(target, method, args);
        return b;
    }

    public static QuarolinDropdownMaterialUI Dropdown(string name, GameObject parent, UnityEngine.Object target, string method)
    {
        // The wrapper and its MaterialDropdown share one GameObject. The listener goes on the
        // MaterialDropdown's onItemSelected, not on the wrapper.
        var g = Go(name, parent);
        var q = Add<QuarolinDropdownMaterialUI>(g);
        q.materialDropdown = Add<MaterialDropdown>(g);
        q.materialDropdown.onItemSelected.AddPersistentListener(target, method);
        return q;
    }

    public static Slider Slider(string name, GameObject parent, float min, float max, float value)
    {
        var s = Add<Slider>(Go(name, parent));
        // The range is set before the value because Unity's Slider clamps value to
        // minValue..maxValue. For Slider("Width", …, 20, 200, 70) the range becomes 20..200 and 70
        // stays 70. Setting the value first would clamp it against the default 0..1 range and give
        // 1.
        s.minValue = min; s.maxValue = max; s.value = value;
        return s;
    }

    public static InputField Input(string name, GameObject parent, UnityEngine.Object target, string method)
    {
        var f = Add<InputField>(Go(name, parent));
        // onEndEdit fires once when editing finishes, not on each keystroke, so the target method,
        // and any UpdatePrice added later, run once per edit.
        f.onEndEdit.AddPersistentListener(target, method);
        return f;
    }

    /// <summary>
    /// The material carries only a name, and the name is what tells one renderer's material from
    /// another's.
    /// </summary>
    static Material Mat(string name) => new Material { name = name };

    static ServerAPI Services()
    {
        // One "Services" object holds the server API and both downloaders. Each scene calls this
        // once and passes the returned ServerAPI to its cart, favourites and summary managers.
        var g = Go("Services");
        var api = Add<ServerAPI>(g);
        Add<CurrencyDownloader>(g).defaultEurCurrency = 4.3f;
        var pricing = Add<PricingDownloader>(g);
        pricing.defaultPricing = Res("pricing.json");
        // The relative path has no leading slash, so ServerAPI.SERVER_URL must end with one for
        // the joined URL to be well formed.
        pricing.url = ServerAPI.SERVER_URL + "panel/products/get.json";
        return api;
    }

    static RALManager Ral()
    {
        // The RAL data comes in as raw JSON text. The returned manager is shared as ralManager by
        // every element in the scene.
        var r = Add<RALManager>(Go("RAL"));
        r.JSONString = Res("ral.json");
        return r;
    }

    /// <summary>
    /// PanelEditor passes 1 and NumberEditor passes 5. An orthographic size is half the view
    /// height, so the views are 2 and 10 units tall.
    /// </summary>
    static Camera MainCamera(float size)
    {
        var g = Go("Main Camera");
        // The tag makes this camera the one Camera.main returns.
        g.tag = "MainCamera";
        // At z -10, looking along the default +z, the camera faces the scene objects built near z
        // 0.
        g.transform.position = new Vector3(0, 0, -10);
        var c = Add<Camera>(g);
        c.orthographicSize = size;
        Add<ScrollZoom>(g);
        Add<PinchZoom>(g);
        return c;
    }

    static GameObject DeleteBar(GameObject canvas)
    {
        // Starts inactive. The product manager holds it in deleteBar, and the NumberEditor's
        // draggable numbers hold it as well.
        var g = Go("Delete Bar", canvas, false);
        Add<Image>(g);
        Add<DeleteBar>(g);
        return g;
    }

    /// <summary>The properties screen: the selected part's title, its delete button and its managers.</summary>
    static ElementsManagerWeb Properties(GameObject canvas, QuarolinProduct product)
    {
        // Product is typed as QuarolinProduct, so the panel manager and the number manager can
        // both be passed in. The Delete button calls removeSelectedElement on whichever one is
        // given.
        var elements = Add<ElementsManagerWeb>(Go("Properties", canvas));
        elements.titleText = Label("Title", elements.gameObject);
        elements.deleteButton = Button("Delete", elements.gameObject, product, "removeSelectedElement").gameObject;
        return elements;
    }

    static T Manager<T>(GameObject props, string name, string title, int type) where T : BaseElementManager
    {
        // The child is named "<name> Properties" under props. For example,
        // Manager<MailBoxManagerWeb>(props, "Mailbox", "Mailbox", BaseElement.MAILBOX) creates
        // "Mailbox Properties" with elementType MAILBOX.
        var m = Add<T>(Go(name + " Properties", props));
        m.title = title;
        m.elementType = type;
        return m;
    }

    static Menu Menu(string name, GameObject canvas)
    {
        // The toggle button, the menu, its background and its panel are siblings under the canvas.
        // Only the two icons and the heading are nested.
        var button = Go(name + " Button", canvas);
        var icons = Add<ButtonChangeIcon>(button);
        icons.iconOpen = Go("Open Icon", button);
        // Only the open icon starts visible; the close icon is created inactive.
        icons.iconClose = Go("Close Icon", button, false);
        var menu = Add<Menu>(Go(name, canvas));
        menu.button = icons;
        menu.backgroundButton = Go(name + " Background", canvas, false);
        menu.animation = Add<EasyTween>(menu.gameObject);
        // The panel the tween animates starts inactive. Menus later puts the "Return To Menu"
        // button inside this panel.
        menu.animation.rectTransform = Go(name + " Panel", canvas, false);
        Label(name + " Heading", menu.animation.rectTransform, name);
        return menu;
    }

    // ---- Start Mobile ----
    static void StartMobile()
    {
        var canvas = Go("Canvas");
        // The ScreenView gets the welcome screen first and the sign-in screen second. Only the
        // welcome screen starts active.
        var screens = Add<ScreenView>(Go("Screens", canvas));
        var welcome = Go("Welcome Screen", screens.gameObject);
        var signIn = Go("Sign In Screen", screens.gameObject, false);
        screens.screens = new[] { welcome, signIn };
        Label("Welcome", welcome, "Slide to start");
        var hint = Label("Slider Hint", welcome, ">>>");
        var runSlider = Add<RunSlider>(Go("Start Slider", welcome));
        var slider = Add<Slider>(runSlider.gameObject);
        // The start value is set before the listener is added, so assigning it does not call
        // UpdateProgress.
        slider.value = 0.088f;
        slider.onValueChanged.AddPersistentListener(runSlider, "UpdateProgress");
        runSlider.image = Add<Image>(Go("Slider Fill", welcome));
        runSlider.text = Label("Slider Text", welcome, "Start");
        runSlider.screenView = screens;
        runSlider.toHides = new[] { hint.gameObject };
        // The Continue Panel starts inactive. Its Continue button loads "Mobile Menu" through a
        // MainMenuManager made in this scene.
        runSlider.toActive = Go("Continue Panel", canvas, false);
        var menu = Add<MainMenuManager>(Go("Main Menu Manager"));
        Button("Continue", runSlider.toActive, menu, "LoadScene", "Mobile Menu");
        // The intro animation is fired only by the Animation button below.
        var anim = Add<CamAnim1Trigger>(Go("Intro Animation"));
        Button("Animation", canvas, anim, "Trigger");
    }

    // ---- Mobile Menu ----
    static void MobileMenu()
    {
        // Services is built first so that api exists before the favourites and cart managers are
        // wired to it.
        var api = Services();
        var canvas = Go("Canvas");
        var main = Add<MainMenuManager>(Go("Main Menu Manager"));
        // The update panel starts hidden, and its Update button calls UpdateVersion.
        main.updatePanel = Go("Update Panel", canvas, false);
        Label("Update Message", main.updatePanel, "A new version is available");
        Button("Update", main.updatePanel, main, "UpdateVersion");
        main.cartScreen = Go("Cart Screen", canvas, false);
        var account = Go("Account Screen", canvas, false);

        var home = Go("Home Screen", canvas);
        // Persistent listeners run in the order they are added, so SetProjectId runs before
        // LoadScene on the same click. This holds for both the New Panel and New Number buttons.
        Button("New Panel", home, main, "SetProjectId", "").onClick.AddPersistentListener(main, "LoadScene", "PanelEditor");
        Button("New Number", home, main, "SetProjectId", "").onClick.AddPersistentListener(main, "LoadScene", "NumberEditor");
        // The Cart and Account buttons call GameObject.SetActive(true) directly on hidden screens.
        // The Close buttons inside those screens pass false.
        Button("Cart", home, main.cartScreen, "SetActive", true);
        Button("Account", home, account, "SetActive", true);

        // favourites
        var favRow = Engine.NewPrefab("Favourite");
        var fav = Add<FavouriteElement>(favRow);
        fav.title = Label("Favourite Title", favRow);
        // ImageWWW and the Image it draws into share one child object. The same pairing is used in
        // the recommended and cart rows.
        fav.image = Add<ImageWWW>(Go("Favourite Image", favRow));
        Add<Image>(fav.image.gameObject);
        Button("Open Favourite", favRow, fav, "StartEditor", "");
        Button("Remove Favourite", favRow, fav, "RemoveProject");
        var favs = Add<FavouriteListManager>(Go("Favourites", home));
        favs.serverAPI = api;
        favs.prefabFavouriteElement = favRow;
        favs.holder = favs.gameObject;

        // recommended
        var recRow = Engine.NewPrefab("Recommended");
        var rec = Add<RecommendedProjectsElement>(recRow);
        rec.imageWWW = Add<ImageWWW>(Go("Recommended Image", recRow));
        Add<Image>(rec.imageWWW.gameObject);
        rec.textBackground = Go("Recommended Title Background", recRow);
        rec.titleText = Label("Recommended Title", rec.textBackground);
        Button("Open Recommended", recRow, rec, "Open");
        // One manager per type string. Both share the same row template and main menu manager, and
        // each uses its own transform as holder, so each list fills its own object.
        foreach (string type in new[] { "panel", "number" })
        {
            var r = Add<RecommendedProjectsManager>(Go("Recommended " + type, home));
            r.type = type;
            r.holder = r.transform;
            r.prefabRecommendedProjectElement = recRow;
            r.mainMenuManager = main;
        }

        // cart
        var cartRow = Engine.NewPrefab("Cart Row");
        var row = Add<CartElement>(cartRow);
        row.titleText = Label("Cart Title", cartRow);
        row.priceText = Label("Cart Price", cartRow);
        row.image = Add<ImageWWW>(Go("Cart Image", cartRow));
        Add<Image>(row.image.gameObject);
        Button("Open Project", cartRow, row, "Open");
        Button("Remove From Cart", cartRow, row, "Remove");
        // CartManager sits under the hidden cart screen. Unity does not call its Awake until the
        // screen is first shown.
        var cart = Add<CartManager>(Go("Cart Manager", main.cartScreen));
        cart.serverAPI = api;
        cart.prefabCartElement = cartRow;
        cart.holder = Go("Cart Rows", main.cartScreen).transform;
        cart.totalPriceText = Label("Cart Total", main.cartScreen);
        cart.checkoutButton = Button("Checkout", main.cartScreen, cart, "Checkout");
        // The loader starts hidden.
        cart.loader = Go("Loader", main.cartScreen, false);
        Button("Close Cart", main.cartScreen, main.cartScreen, "SetActive", false);

        // account
        var accountManager = Add<AccountManager>(Go("Account Manager", account));
        // The switch and its Toggle share one object, and the listener goes on the Toggle's
        // onValueChanged.
        accountManager.guideSwitch = Add<MaterialSwitch>(Go("Guide Switch", account));
        accountManager.guideSwitch.toggle = Add<Toggle>(accountManager.guideSwitch.gameObject);
        accountManager.guideSwitch.toggle.onValueChanged.AddPersistentListener(accountManager, "SetGuideShow");
        accountManager.versionText = Label("Version", account);
        Button("Logout", account, accountManager, "Logout");
        Button("Order Marker", account, accountManager, "OrderARMarker");
        // The Language and Currency dropdowns are kept in no field; only their listeners tie them
        // to the account manager.
        Add<MaterialDropdown>(Go("Language", account)).onItemSelected.AddPersistentListener(accountManager, "ChangeLanguage");
        Add<MaterialDropdown>(Go("Currency", account)).onItemSelected.AddPersistentListener(accountManager, "ChangeCurrency");
        Button("Close Account", account, account, "SetActive", false);
    }

    // ---- PanelEditor ----
    static GameObject Part<T>(string name, int type, Vector3 size, Material wrong, Material drag, Texture2D cursor, Type selectable) where T : BaseElement
    {
        // Builds a part template: the element component T with its type and name, a renderer with
        // its own named material, a box collider of the given size and a Dragable using the wrong
        // and drag materials. It also adds the selectable component, the cursor changer and a
        // "Status" child that mirrors the collider size.
        var g = Engine.NewPrefab(name);
        g.tag = "Element";
        var e = Add<T>(g);
        e.elementType = type;
        e.elementName = name;
        Add<Renderer>(g).material = Mat(name);
        Add<BoxCollider>(g).size = size;
        var d = Add<Dragable>(g);
        d.wrong = wrong;
        d.drag = drag;
        e.dragable = d;
        // The Type is added at run time, so it must be a Component type. The callers pass
        // SelectableElement or SelectableNumberElement.
        g.AddComponent(selectable);
        Add<MoveIconChanger>(g).cursorTexture = cursor;
        var status = Go("Status", g);
        Add<Status>(status);
        var r = Add<Renderer>(status);
        // The Status renderer starts disabled and uses the drag material, while its InsideTrigger
        // gets the wrong material.
        r.enabled = false;
        r.material = drag;
        Add<BoxCollider>(status).size = size;
        Add<InsideTrigger>(status).wrong = wrong;
        d.statusArray = new[] { status.transform };
        // The Dragable's statusArray holds only the one Status child, and extraFieldArray is an
        // empty array, not null.
        d.extraFieldArray = new Transform[0];
        return g;
    }

    /// <summary>
    /// The panel editor is built in this order: services, RAL, camera and shared materials, then
    /// the physical panel, then the manager and its part templates. The add buttons, property
    /// managers, info panels, summary, views, AR, older property panels, menus and guide follow.
    /// </summary>
    public static void PanelEditor()
    {
        var api = Services();
        var ral = Ral();
        var camera = MainCamera(1);
        var wrong = Mat("Wrong");
        var drag = Mat("Drag");
        var steel = Mat("Stainless Steel");
        var random = Mat("Random");
        // One 32 by 32 texture is shared by every part's MoveIconChanger.
        var cursor = new Texture2D(32, 32) { name = "Move Cursor" };

        // the panel
        var panelHolder = Add<QuarolinPanelHolder>(Go("Quarolin Panel Holder"));
        var front = Go("Front Panel", panelHolder.gameObject);
        // 0.7 by 0.4 matches the Width and Height sliders' start values of 70 and 40 at one
        // hundredth.
        front.transform.localScale = new Vector3(0.7f, 0.4f, 1);
        var panel = Add<PanelElement>(front);
        panel.elementName = "Panel";
        panel.ralManager = ral;
        panel.stainlessSteelMaterial = steel;
        panel.customlMaterial = Mat("Panel Custom");
        panel.customlMaterialRandom = random;
        panel.paintedColors = PaintedColors;
        Add<Renderer>(front).material = steel;
        // The collider is in local space, so with the 0.7, 0.4, 1 scale it covers 0.7 by 0.4 by
        // 0.02 world units.
        Add<BoxCollider>(front).size = new Vector3(1, 1, 0.02f);
        // This Rigidbody must exist before the holder and side camera joints below read it with
        // GetComponent. Otherwise their connectedBody would be null.
        Add<Rigidbody>(front);
        var selectPanel = Add<SelectableElement>(front);
        // Each bumper is a unit box scaled within the panel's local space. The left one, at x -0.6
        // with width 0.2, spans -0.7 to -0.5, just outside the panel's -0.5..0.5 edge. The top and
        // bottom bumpers are 1.4 wide, so the four bumpers also cover the corners.
        foreach (var (n, x, y, w, h) in new[] { ("Bumper Left", -0.6f, 0f, 0.2f, 1.4f), ("Bumper Right", 0.6f, 0f, 0.2f, 1.4f), ("Bumper Top", 0f, 0.6f, 1.4f, 0.2f), ("Bumper Bottom", 0f, -0.6f, 1.4f, 0.2f) })
        {
            var b = Go(n, front);
            b.tag = "Bumper";
            b.transform.localPosition = new Vector3(x, y, 0);
            b.transform.localScale = new Vector3(w, h, 1);
            Add<BoxCollider>(b);
        }
        var box = Go("Box", panelHolder.gameObject);
        // The box is slightly smaller than the front panel, 0.64 by 0.34 against 0.7 by 0.4.
        // Panel, holder and manager all keep a reference to it.
        box.transform.localScale = new Vector3(0.64f, 0.34f, 0.1f);
        Add<Renderer>(box).material = steel;
        panel.box = box;
        var holder = Go("Holder", panelHolder.gameObject);
        // The holder sits 0.05 in front of the panel, toward the camera at z -10, and is held to
        // the panel by a FixedJoint.
        holder.transform.localPosition = new Vector3(0, 0, -0.05f);
        holder.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        Add<Rigidbody>(holder);
        Add<FixedJoint>(holder).connectedBody = front.GetComponent<Rigidbody>();
        panelHolder.frontPanelCube = front;
        panelHolder.box = box;
        panelHolder.holder = holder;

        var side = Go("Side Camera");
        side.tag = "MainCamera";
        // The side camera also carries the MainCamera tag, but its Camera starts disabled. The
        // Side View and Main View buttons hand control between the two cameras.
        Add<Camera>(side).enabled = false;
        Add<FixedJoint>(side).connectedBody = front.GetComponent<Rigidbody>();
        var grid = Go("Grid", null, false);

        var canvas = Go("Canvas");
        var toolbar = Go("Toolbar", canvas);
        var deleteBar = DeleteBar(canvas);

        var product = Add<QuarolinPanelManager>(Go("Panel Manager"));
        // The panel's SelectableElement points back to the manager, which in turn holds the panel,
        // the box, the holder and the cameras.
        selectPanel.quarolinPanelManager = product;
        product.mainCamera = camera;
        product.sideCamera = side.GetComponent<Camera>();
        product.grid = grid;
        product.panelElement = panel;
        product.box = box;
        product.deleteBar = deleteBar;
        product.holder = holder;
        product.priceText = Label("Price", toolbar);

        // the parts' prefabs
        var mailbox = Part<MailBoxElement>("Mailbox", BaseElement.MAILBOX, new Vector3(0.3f, 0.2f, 0.1f), wrong, drag, cursor, typeof(SelectableElement));
        var mb = mailbox.GetComponent<MailBoxElement>();
        mb.ralManager = ral; mb.stainlessSteelMaterial = steel; mb.customlMaterial = Mat("Mailbox Custom"); mb.customlMaterialRandom = random; mb.paintedColors = PaintedColors;
        mb.wide3DModel = Go("Wide", mailbox);
        // The slim model starts inactive, so the wide model is the one shown at first.
        mb.slim3DModel = Go("Slim", mailbox, false);
        Add<Renderer>(mb.wide3DModel).material = steel;
        Add<Renderer>(mb.slim3DModel).material = steel;
        product.mailboxPrefab = mailbox;
        var text = Part<TextElement>("Text", BaseElement.TEXT, Vector3.one, wrong, drag, cursor, typeof(SelectableElement));
        // The prefab root is scaled by 0.1, so the unit collider Part gave it covers 0.1 world
        // units per side.
        text.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        var te = text.GetComponent<TextElement>();
        var tmp = Add<TextMeshPro>(text);
        tmp.text = "Text"; tmp.fontSize = 5;
        // The element's text and font size repeat what the TextMeshPro was given, "Text" and 5.
        te.text = "Text"; te.fontSize = 5; te.font = Fonts[0]; te.fonts = Fonts;
        te.fontAssets = new[] { new TMP_FontAsset(), new TMP_FontAsset(), new TMP_FontAsset() };
        te.ralManager = ral; te.customlMaterial = Mat("Text Custom"); te.customlMaterialRandom = random; te.paintedColors = PaintedColors;
        // Find relies on the child name "Status" that Part gave the child.
        te.status = text.transform.Find("Status");
        te.boxColider = text.GetComponent<BoxCollider>();
        te.textMeshPro = tmp;
        product.textPrefab = text;
        // These four parts need nothing beyond what Part sets up.
        product.intercomAnalogPrefab = Part<IntercomAnalogElement>("Intercom", BaseElement.INTERCOM_ANALOG, new Vector3(0.1f, 0.2f, 0.05f), wrong, drag, cursor, typeof(SelectableElement));
        product.videoIntercomAnalogPrefab = Part<VideoIntercomAnalogElement>("Analog video intercom", BaseElement.VIDEO_INTERCOM_ANALOG, new Vector3(0.12f, 0.2f, 0.05f), wrong, drag, cursor, typeof(SelectableElement));
        product.keypadAnalogPrefab = Part<KeypadAnalogElement>("Analog keypad", BaseElement.KEYPAD_ANALOG, new Vector3(0.1f, 0.12f, 0.05f), wrong, drag, cursor, typeof(SelectableElement));
        product.videoIntercomIPPrefab = Part<VideoIntercomIPElement>("IP video intercom", BaseElement.VIDEO_INTERCOM_IP, new Vector3(0.14f, 0.22f, 0.05f), wrong, drag, cursor, typeof(SelectableElement));
        product.keypadIPPrefab = Part<KeypadIPElement>("IP keypad", BaseElement.KEYPAD_IP, new Vector3(0.1f, 0.12f, 0.05f), wrong, drag, cursor, typeof(SelectableElement));

        // add buttons
        product.mailboxButton = Button("Add Mailbox", toolbar, product, "AddElementGUI", BaseElement.MAILBOX);
        product.numberButton = Button("Add Text", toolbar, product, "AddElementGUI", BaseElement.TEXT);
        product.intercomButton = Button("Add Intercom", toolbar, product, "AddElementGUI", BaseElement.INTERCOM_ANALOG);
        product.videoIntercomAnalogButton = Button("Add Analog Video Intercom", toolbar, product, "AddElementGUI", BaseElement.VIDEO_INTERCOM_ANALOG);
        product.keypadAnalogButton = Button("Add Analog Keypad", toolbar, product, "AddElementGUI", BaseElement.KEYPAD_ANALOG);
        product.videoIntercomIPButton = Button("Add IP Video Intercom", toolbar, product, "AddElementGUI", BaseElement.VIDEO_INTERCOM_IP);
        Button("Add IP Keypad", toolbar, product, "AddElementGUI", BaseElement.KEYPAD_IP);

        // properties of the selected part
        ElementsManagerWeb elements = Properties(canvas, product);
        GameObject props = elements.gameObject;
        product.elementsManager = elements;

        var panelProps = Manager<PanelElementManagerWeb>(props, "Panel", "Panel", BaseElement.PANEL);
        // Width and height run 20..200 and start at 70 and 40. Depth runs 5..50 and starts at 10.
        panelProps.widthSlider = Slider("Width", panelProps.gameObject, 20, 200, 70);
        panelProps.heightSlider = Slider("Height", panelProps.gameObject, 20, 200, 40);
        panelProps.depthSlider = Slider("Depth", panelProps.gameObject, 5, 50, 10);
        panelProps.widthSlider.onValueChanged.AddPersistentListener(panelProps, "UpdateWidth");
        panelProps.heightSlider.onValueChanged.AddPersistentListener(panelProps, "UpdateHeight");
        panelProps.depthSlider.onValueChanged.AddPersistentListener(panelProps, "UpdateDepth");
        panelProps.layoutDropdown = Dropdown("Layout", panelProps.gameObject, panelProps, "UpdateLayout");
        panelProps.colorTypeDropdown = Dropdown("Panel Color Type", panelProps.gameObject, panelProps, "UpdateColorType");
        panelProps.colorDropdown = Dropdown("Panel Color", panelProps.gameObject, panelProps, "UpdateColor");
        panelProps.customColorInputField = Input("Panel Custom Color", panelProps.gameObject, panelProps, "UpdateCustomColor");
        panelProps.wholeDimmensions = Label("Whole Dimensions", panelProps.gameObject);
        panelProps.panelDimmensions = Label("Panel Dimensions", panelProps.gameObject);
        // Added after each slider's own Update listener, so on every change the dimension is
        // applied before UpdatePrice runs. The loop at the end of the managers section handles
        // only buttons, dropdowns, toggles and input fields, not sliders, so the sliders get
        // UpdatePrice here.
        foreach (var s in new[] { panelProps.widthSlider, panelProps.heightSlider, panelProps.depthSlider }) s.onValueChanged.AddPersistentListener(product, "UpdatePrice");

        var mailboxProps = Manager<MailBoxManagerWeb>(props, "Mailbox", "Mailbox", BaseElement.MAILBOX);
        mailboxProps.sizeTypeDropdown = Dropdown("Mailbox Size", mailboxProps.gameObject, mailboxProps, "UpdateSizeType");
        mailboxProps.colorTypeDropdown = Dropdown("Mailbox Color Type", mailboxProps.gameObject, mailboxProps, "UpdateColorType");
        mailboxProps.colorDropdown = Dropdown("Mailbox Color", mailboxProps.gameObject, mailboxProps, "UpdateColor");
        mailboxProps.customColorInputField = Input("Mailbox Custom Color", mailboxProps.gameObject, mailboxProps, "UpdateCustomColor");

        var intercomProps = Manager<IntercomAnalogManagerWeb>(props, "Intercom", "Intercom", BaseElement.INTERCOM_ANALOG);
        var counter = Add<CounterUI>(Go("Intercoms", intercomProps.gameObject));
        // The counter's label starts at "1".
        counter.text = Label("Intercoms Count", counter.gameObject, "1");
        intercomProps.intercoms = counter;
        // Each counter button runs Up or Down first, then updateElement, then the UpdatePrice the
        // loop below appends.
        Button("Intercoms Up", intercomProps.gameObject, counter, "Up").onClick.AddPersistentListener(intercomProps, "updateElement");
        Button("Intercoms Down", intercomProps.gameObject, counter, "Down").onClick.AddPersistentListener(intercomProps, "updateElement");

        // Analog and IP parts share one manager class per kind, and the name and title are chosen
        // by type. VIDEO_INTERCOM_IP gives "IP Video Properties" titled "IP video intercom"; the
        // analog type gives "Video Properties".
        var videoProps = new[] { BaseElement.VIDEO_INTERCOM_ANALOG, BaseElement.VIDEO_INTERCOM_IP };
        var keypadProps = new[] { BaseElement.KEYPAD_ANALOG, BaseElement.KEYPAD_IP };
        // The final order is panel, mailbox, intercom, analog video, IP video, analog keypad, IP
        // keypad, and it becomes baseElementManagers.
        var managers = new System.Collections.Generic.List<BaseElementManager> { panelProps, mailboxProps, intercomProps };
        foreach (int type in videoProps)
        {
            string n = type == BaseElement.VIDEO_INTERCOM_IP ? "IP Video" : "Video";
            var m = Manager<VideoIntercomAnalogManager>(props, n, type == BaseElement.VIDEO_INTERCOM_IP ? "IP video intercom" : "Analog video intercom", type);
            m.displays = Add<MaterialDropdown>(Go(n + " Displays", m.gameObject));
            m.displays.onItemSelected.AddPersistentListener(m, "updateElement");
            managers.Add(m);
        }
        foreach (int type in keypadProps)
        {
            string n = type == BaseElement.KEYPAD_IP ? "IP Keypad" : "Keypad";
            var m = Manager<KeypadAnalogManagerWeb>(props, n, type == BaseElement.KEYPAD_IP ? "IP keypad" : "Analog keypad", type);
            m.additionalKeypad = Add<Toggle>(Go(n + " Additional", m.gameObject));
            m.additionalKeypad.onValueChanged.AddPersistentListener(m, "updateElement");
            managers.Add(m);
        }
        elements.baseElementManagers = managers.ToArray();
        // Runs after every manager's controls exist and includes inactive ones. UpdatePrice is
        // appended after each control's own listener, so a control added to a manager after this
        // loop would not update the price.
        foreach (var m in managers)
        {
            foreach (var b in m.GetComponentsInChildren<Button>(true)) b.onClick.AddPersistentListener(product, "UpdatePrice");
            foreach (var d in m.GetComponentsInChildren<MaterialDropdown>(true)) d.onItemSelected.AddPersistentListener(product, "UpdatePrice");
            foreach (var t in m.GetComponentsInChildren<Toggle>(true)) t.onValueChanged.AddPersistentListener(product, "UpdatePrice");
            foreach (var f in m.GetComponentsInChildren<InputField>(true)) f.onEndEdit.AddPersistentListener(product, "UpdatePrice");
        }

        // information
        var infos = Add<InformationsManager>(Go("Informations", canvas, false));
        product.informationsManager = infos;
        // Eight labels fill indices 0 to 7, and the whole panel starts hidden.
        infos.informations = new GameObject[8];
        for (int i = 0; i < 8; i++) infos.informations[i] = Label("Information " + i, infos.gameObject, "About part type " + i).gameObject;
        Button("Close Information", infos.gameObject, infos, "CloseInformations");
        Button("Info", toolbar, product, "ShowInfoSelectedElement");
        var elementsInfo = Add<ElementsInfoManager>(Go("Elements Info", canvas, false));
        elementsInfo.animation = Add<EasyTween>(elementsInfo.gameObject);
        // Index 0 is the panel text and index 1 the mailbox text, matching the arguments 0 and 1
        // that the help buttons pass to Show. Both start hidden.
        elementsInfo.elements = new[] { Label("Panel Info", elementsInfo.gameObject, "The panel").gameObject, Label("Mailbox Info", elementsInfo.gameObject, "The mailbox").gameObject };
        foreach (var e in elementsInfo.elements) e.SetActive(false);
        Button("Panel Help", toolbar, elementsInfo, "Show", 0);
        Button("Mailbox Help", toolbar, elementsInfo, "Show", 1);
        Button("Close Help", elementsInfo.gameObject, elementsInfo, "Close");

        // description and order summary
        product.descriptionPanel = Go("Description Panel", canvas, false);
        product.descriptionText = Label("Description", product.descriptionPanel);
        Button("Describe", toolbar, product, "DisplayDescription");
        Button("Close Description", product.descriptionPanel, product.descriptionPanel, "SetActive", false);
        Summary(canvas, toolbar, product, api);

        // views
        Button("Side View", toolbar, product, "SetActiveSideCamera");
        Button("Main View", toolbar, product, "SetActiveMainCamera");
        Add<Toggle>(Go("3D View", toolbar)).onValueChanged.AddPersistentListener(product, "SetView3D");
        // The around camera is perspective and inactive, and the rotation plane starts hidden. The
        // back button is switched off after creation because Button creates active objects.
        // Entering the view hides the toolbar and props.
        var rotation = Add<RotationCameraManager>(Go("Rotation Camera Manager"));
        rotation.mainCamera = camera.gameObject;
        rotation.aroundCamera = Go("Around Camera", null, false);
        Add<Camera>(rotation.aroundCamera).orthographic = false;
        rotation.rotationPlane = Go("Rotation Plane", canvas, false);
        rotation.backButton = Button("Rotation Back", canvas, rotation, "Deactive").gameObject;
        rotation.backButton.SetActive(false);
        Button("Reset Rotation", rotation.rotationPlane, rotation, "ResetRotation");
        rotation.frontPanel = front.transform;
        rotation.sphere = Go("Sphere").transform;
        rotation.waterMark = Add<Image>(Go("Watermark", canvas, false));
        rotation.objectsToHide = new[] { toolbar, props };
        Button("Rotate View", toolbar, rotation, "Active");

        var ar = Add<ARManager>(Go("AR Manager"));
        ar.mainCamera = camera;
        ar.arCamera = Go("AR Camera", null, false);
        ar.quarolinPanelHolder = panelHolder.gameObject;
        var target1 = Go("Image Target 1");
        // The two Vuforia image targets sit apart at x 10 and x 20, each with a target holder
        // child. AR View passes true to SetARMode, and AR Back, hidden at start, passes false.
        target1.transform.position = new Vector3(10, 0, 0);
        Add<DefaultTrackableEventHandler>(target1);
        var target2 = Go("Image Target 2");
        target2.transform.position = new Vector3(20, 0, 0);
        Add<DefaultTrackableEventHandler>(target2);
        ar.imageTargetHolder = Go("Target Holder 1", target1);
        ar.imageTargetHolder2 = Go("Target Holder 2", target2);
        ar.frontPanelCube = front;
        ar.holder = holder;
        ar.objectsToHide = new[] { toolbar, props };
        ar.backButton = Button("AR Back", canvas, ar, "SetARMode", false).gameObject;
        ar.backButton.SetActive(false);
        ar.arPlane = Go("AR Plane", null, false);
        Button("AR View", toolbar, ar, "SetARMode", true);

        // the older property panels
        var old = Add<PropertisManager>(Go("Old Properties", canvas, false));
        old.tabview = Add<TabView>(old.gameObject);
        old.tabview.pages = new[] { Add<TabPage>(Go("Old Objects Page", old.gameObject)), Add<TabPage>(Go("Old Properties Page", old.gameObject)) };
        old.panelPanel = Go("Old Panel Panel", old.gameObject);
        old.panelCamera = Go("Old Camera Panel", old.gameObject);
        old.panelManager = Add<PanelManager>(old.panelPanel);
        old.panelManager.widthSlider = Add<MaterialSlider>(Go("Old Width", old.panelPanel));
        // Both old sliders range 10..300 and start at 100, wrapped in MaterialSliders.
        old.panelManager.widthSlider.slider = Slider("Old Width Slider", old.panelPanel, 10, 300, 100);
        old.panelManager.heightSlider = Add<MaterialSlider>(Go("Old Height", old.panelPanel));
        old.panelManager.heightSlider.slider = Slider("Old Height Slider", old.panelPanel, 10, 300, 100);
        Button("Old Apply", old.panelPanel, old.panelManager, "updateProperties");
        var oldPanel = Go("Old Panel");
        var back = Add<BackPanelElement>(oldPanel);
        back.box = Go("Old Box", oldPanel);
        // On click, selectObject runs first with "Panel" and the old panel, then setGameObject on
        // the panel manager.
        Button("Old Select Panel", old.gameObject, old, "selectObject", "Panel", oldPanel).onClick.AddPersistentListener(old.panelManager, "setGameObject", oldPanel);
        Button("Old Add Camera", old.gameObject, old, "addObjectCamera");
        old.resize = Add<Resize>(Go("Resized Box"));
        old.widthSlider = Add<MaterialSlider>(Go("Old Resize Width", old.gameObject));
        // The resize slider runs 0.1..3 from 1 and calls onValueChange on every change.
        old.widthSlider.slider = Slider("Old Resize Width Slider", old.gameObject, 0.1f, 3, 1);
        old.widthSlider.slider.onValueChanged.AddPersistentListener(old, "onValueChange");
        Button("Open Old Properties", toolbar, old.gameObject, "SetActive", true);

        // Menus and Guide are built last, after the toolbar and props they sit beside.
        Menus(canvas);
        Guide(canvas);
    }

    /// <summary>The order summary (its rows, total and Order button) and the loader that saves the project.</summary>
    static void Summary(GameObject canvas, GameObject toolbar, QuarolinProduct product, ServerAPI api)
    {
        // Summary is shared by both editors. The JSON manager is tied to the product through lpm,
        // and the summary takes the project from the product into the cart through
        // AddProjectToCart.
        var json = Add<JSONManager>(Go("JSON Manager"));
        json.lpm = product;
        var summaryRow = Engine.NewPrefab("Summary Row");
        var sr = Add<OrderSummaryElement>(summaryRow);
        sr.titleText = Label("Summary Title", summaryRow);
        sr.priceText = Label("Summary Price", summaryRow);
        // The summary panel is its own object and starts hidden; its Summary toolbar button calls
        // Active.
        var summary = Add<OrderSummary>(Go("Order Summary", canvas, false));
        summary.panel = summary.gameObject;
        summary.quarolinProduct = product;
        summary.holder = Go("Summary Rows", summary.gameObject);
        summary.prefabSummaryOrderElement = summaryRow;
        summary.totalPriceText = Label("Summary Total", summary.gameObject);
        summary.orderButton = Button("Order", summary.gameObject, summary, "AddProjectToCart");
        // The screenshot buttons hide and show the toolbar directly through SetActive false and
        // true.
        summary.turnOn = Button("Screenshot Mode On", summary.gameObject, toolbar, "SetActive", false);
        summary.turnOff = Button("Screenshot Mode Off", summary.gameObject, toolbar, "SetActive", true);
        summary.serverApi = api;
        summary.jsonManager = json;
        Button("Close Summary", summary.gameObject, summary.gameObject, "SetActive", false);
        Button("Summary", toolbar, summary, "Active");
    }

    /// <summary>The menus, with the way back to the main menu.</summary>
    static void Menus(GameObject canvas)
    {
        // Two menus are created, and the open, open-elements and close-all buttons all go through
        // the MenuManager.
        var menus = Add<MenuManager>(Go("Menu Manager"));
        menus.menu = Menu("Menu", canvas);
        menus.elementsMenu = Menu("Elements Menu", canvas);
        Button("Open Menu", canvas, menus, "OpenMenu");
        Button("Open Elements Menu", canvas, menus, "OpenElementsMenu");
        Button("Close Menus", canvas, menus, "CloseAll");
        // The button lives in the main menu's animated panel, and it calls MenuReturnButton on
        // that Menu, not on the MenuManager.
        Button("Return To Menu", menus.menu.animation.rectTransform, menus.menu, "MenuReturnButton");
    }

    static void Guide(GameObject canvas)
    {
        // Only the mobile tab view receives pages here.
        var g = Add<Guide>(Go("Guide", canvas));
        g.webTabView = Add<TabView>(Go("Web Guide", g.gameObject));
        g.mobileTabView = Add<TabView>(Go("Mobile Guide", g.gameObject));
        string[] pages = { "Add parts from the toolbar", "Hold a part to move it", "Drop it on the bar to delete it", "Order from the summary" };
        g.mobileTabView.pages = new TabPage[pages.Length];
        for (int i = 0; i < pages.Length; i++)
        {
            // Pages are numbered from 1, and only i == 0 starts active. So "Guide Page 1" shows
            // and pages 2 to 4 start hidden.
            g.mobileTabView.pages[i] = Add<TabPage>(Go("Guide Page " + (i + 1), g.mobileTabView.gameObject, i == 0));
            Label("Guide Text " + (i + 1), g.mobileTabView.pages[i].gameObject, pages[i]);
        }
        g.nextButton = Button("Guide Next", g.gameObject, g, "Next").gameObject;
        g.backButton = Button("Guide Back", g.gameObject, g, "Back").gameObject;
        g.counterText = Label("Guide Counter", g.gameObject);
        // The Dont Show More toggle calls DontShowMore, and Close Guide hides the guide object.
        Add<Toggle>(Go("Dont Show More", g.gameObject)).onValueChanged.AddPersistentListener(g, "DontShowMore");
        Button("Close Guide", g.gameObject, g.gameObject, "SetActive", false);
    }

    // ---- NumberEditor ----
    public static void NumberEditor()
    {
        // Uses the same services, RAL and materials pattern as PanelEditor, but the camera size is
        // 5 instead of 1, giving a view 10 units tall.
        var api = Services();
        var ral = Ral();
        var camera = MainCamera(5);
        var wrong = Mat("Wrong");
        var drag = Mat("Drag");
        var canvas = Go("Canvas");
        var toolbar = Go("Toolbar", canvas);
        var product = Add<QuarolinNumberManager>(Go("Number Manager"));
        product.mainCamera = camera;
        product.grid = Go("Grid", null, false);
        product.deleteBar = DeleteBar(canvas);
        product.priceText = Label("Price", toolbar);
        // Grid, delete bar and holder are fresh objects in this scene; the grid starts inactive.
        product.holder = Go("Holder").transform;

        // A null cursor reaches this part's MoveIconChanger, and selection uses
        // SelectableNumberElement.
        var prefab = Part<NumberTextElement2>("Number", BaseElement.NUMBER_TEXT, Vector3.one, wrong, drag, null, typeof(SelectableNumberElement));
        prefab.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        var tmp = Add<TextMeshPro>(prefab);
        tmp.text = "1"; tmp.fontSize = 40;
        var e = prefab.GetComponent<NumberTextElement2>();
        e.text = "1"; e.fontSize = 40; e.font = Fonts[0]; e.fonts = Fonts;
        e.fontAssets = new[] { new TMP_FontAsset(), new TMP_FontAsset(), new TMP_FontAsset() };
        // The template starts as painted with the first painted color.
        e.colorType = NumberTextElement2.ColorType.PAINTED;
        e.paintedColor = PaintedColors[0];
        e.paintedColors = PaintedColors;
        e.ralManager = ral;
        e.stainlessSteelMaterial = Mat("Stainless Steel");
        e.customlMaterial = Mat("Custom");
        e.customlMaterialRandom = Mat("Random");
        // Find relies on the "Status" child that Part created.
        e.status = prefab.transform.Find("Status");
        e.boxColider = prefab.GetComponent<BoxCollider>();
        product.prefabText = prefab;

        ElementsManagerWeb elements = Properties(canvas, product);
        GameObject props = elements.gameObject;
        product.elementsManager = elements;
        var m = Manager<NumberTextManagerWeb>(props, "Number", "Number", BaseElement.NUMBER_TEXT);
        m.text = Input("Number Text", m.gameObject, m, "updateText");
        m.font = Dropdown("Number Font", m.gameObject, m, "updateFont");
        m.colorTypeDropdown = Dropdown("Number Color Type", m.gameObject, m, "UpdateColorType");
        m.textColor = Dropdown("Number Color", m.gameObject, m, "UpdatePaintedColor");
        m.textSize = Slider("Number Size", m.gameObject, 10, 100, 40);
        m.customColorInputField = Input("Number Custom Color", m.gameObject, m, "UpdateCustomColor");
        m.paintPage = Add<TabPage>(Go("Paint Page", m.gameObject));
        m.sizeText = Label("Size", m.gameObject);
        // The number manager is the only entry in baseElementManagers.
        elements.baseElementManagers = new BaseElementManager[] { m };
        // UpdatePrice is appended after the manager's own dropdown and input listeners. The size
        // slider gets UpdatePrice as its only listener.
        foreach (var d in m.GetComponentsInChildren<MaterialDropdown>(true)) d.onItemSelected.AddPersistentListener(product, "UpdatePrice");
        foreach (var f in m.GetComponentsInChildren<InputField>(true)) f.onEndEdit.AddPersistentListener(product, "UpdatePrice");
        m.textSize.onValueChanged.AddPersistentListener(product, "UpdatePrice");

        // the two other number texts: one of 3D letters, one of text mesh
        var letters = Go("Letter Number");
        letters.tag = "Element";
        letters.transform.position = new Vector3(-3, -2, 0);
        Add<VTextInterface>(letters).RenderText = "21";
        var letterDrag = Add<Dragable>(letters);
        // The letter number's Dragable gets the number manager in its quarolinPanelManager field,
        // and its element gets the manager directly.
        letterDrag.quarolinPanelManager = product;
        letterDrag.grid = product.grid;
        letterDrag.deleteBar = product.deleteBar;
        var ln = Add<NumberTextElement>(letters);
        ln.quarolinNumberManager = product;
        ln.elementName = "Number";
        ln.text = "21"; ln.fontSize = 100; ln.font = Fonts[0]; ln.fonts = Fonts;
        ln.ralManager = ral; ln.paintedColors = PaintedColors; ln.paintedColor = PaintedColors[3];
        var mesh = Go("Mesh Number");
        mesh.tag = "Element";
        mesh.transform.position = new Vector3(3, -2, 0);
        mesh.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        Add<TextMeshPro>(mesh).text = "34";
        var meshDrag = Add<Dragable>(mesh);
        meshDrag.grid = product.grid;
        meshDrag.deleteBar = product.deleteBar;
        var mn = Add<NumberNewTextElement>(mesh);
        mn.elementName = "Number";
        mn.text = "34"; mn.fontSize = 10; mn.font = Fonts[0]; mn.fonts = Fonts;
        mn.fontAssets = new[] { new TMP_FontAsset(), new TMP_FontAsset(), new TMP_FontAsset() };
        mn.ralManager = ral; mn.paintedColors = PaintedColors;
        // Only the mesh number gets a BoxCollider; the letter number has none.
        mn.boxColider = Add<BoxCollider>(mesh);
        // The mesh number's element receives the manager through SetQuarolinNumberManager, and its
        // Dragable has no manager field set.
        mn.SetQuarolinNumberManager(product);

        // This scene has no side view, rotation or AR controls, only adding numbers, the 3D
        // toggle, the summary, the menus and the guide.
        Button("Add Number", toolbar, product, "AddElementGUI", BaseElement.NUMBER_TEXT);
        Add<Toggle>(Go("3D View", toolbar)).onValueChanged.AddPersistentListener(product, "SetView3D");
        Summary(canvas, toolbar, product, api);
        Menus(canvas);
        Guide(canvas);
    }
}
