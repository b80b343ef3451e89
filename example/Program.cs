// The engine's part, as a console: signs in as the sign-in's stand-in, loads a scene, runs its
// frames, takes the user's typed commands one a line and prints the screen after each.
//   dotnet run --project example -- [scene] [--customer ID] [--email ADDRESS] [--screen WIDTHxHEIGHT]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MaterialUI;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// How many entries of Application.OpenedURLs have been printed already, so that each
    /// PrintScreen lists only the URLs opened since the previous one.
    /// </summary>
    static int urlsShown;

    public static int Main(string[] args)
    {
        // With the invariant culture, numbers print with a point on any machine, so screen output
        // such as slider values and positions reads the same everywhere.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        string scene = "Mobile Menu";
        // The defaults go into PlayerPrefs before the arguments are read, so --customer and
        // --email override them. This must happen before LoadScene, because ServerAPI copies these
        // keys in Awake, which runs when the scene's objects are first refreshed.
        PlayerPrefs.SetInt("customer_id", 1);
        PlayerPrefs.SetString("customer_email", "customer@example.com");
        for (int i = 0; i < args.Length; i++)
        {
            // Each option consumes the following argument by advancing i. For example, "--screen
            // 800x600" gives a width of 800 and a height of 600. Any other word is taken as the
            // scene name, and the last such word wins.
            if (args[i] == "--customer") PlayerPrefs.SetInt("customer_id", int.Parse(args[++i]));
            else if (args[i] == "--email") PlayerPrefs.SetString("customer_email", args[++i]);
            else if (args[i] == "--screen") { string[] size = args[++i].Split('x'); Screen.width = int.Parse(size[0]); Screen.height = int.Parse(size[1]); }
            else scene = args[i];
        }
        Scenes.Register();
        // Engine.LoadScene throws ArgumentException for a name with no registered builder. Nothing
        // catches it here, so an unknown scene ends the program.
        Engine.LoadScene(scene);
        // One second is 30 frames of 1/30 s, enough for Start, early Invokes and coroutines to
        // settle before the first screen is printed.
        Engine.Run(1);
        PrintScreen();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are neither echoed nor executed, and no frames
            // run for them.
            if (line == "" || line.StartsWith("#")) continue;
            if (line == "quit") break;
            Console.WriteLine("> " + line);
            // A failing command only prints "! " and its message. The half second of frames and
            // the screen print still follow, so the state after a partial command stays visible.
            try { Execute(line); }
            catch (Exception e) { Console.WriteLine("! " + e.Message); }
            // Half a second is 15 frames at the default step, which lets short waits, Invokes and
            // coroutines started by the command run their course.
            Engine.Run(0.5f);
            PrintScreen();
        }
        return 0;
    }

    /// <summary>The object shown under that name; "NAME #N" picks the Nth of several (rows of a list).</summary>
    static GameObject Named(string name)
    {
        // For "Row #2", hash points at " #", n becomes 2 and the name becomes "Row". Without a
        // numeric suffix, n stays 0 and the whole text is the name.
        int n = 0, hash = name.LastIndexOf(" #");
        if (hash > 0 && int.TryParse(name.Substring(hash + 2), out n)) name = name.Substring(0, hash);
        // Engine.Live holds only active, undestroyed, non-prefab objects, in creation order, so
        // hidden objects cannot be targeted.
        var shown = Engine.Live.Where(o => o.name == name).ToList();
        if (shown.Count == 0 || n > shown.Count) throw new ArgumentException("Nothing named \"" + name + "\" is shown");
        // With no number, the last match is taken. For example, three visible rows named "Row"
        // give the third.
        return n > 0 ? shown[n - 1] : shown[shown.Count - 1];
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>The commands: tap, set, press, hold, drag, release, wheel, pinch, affirm, dismiss, prompt, wait.</summary>
    static void Execute(string line)
    {
        // The line is split only at the first space, so object names containing spaces arrive
        // whole in rest.
        string[] words = line.Split(' ', 2);
        string rest = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "tap":
            {
                GameObject go = Named(rest);
                // A Button's onClick is invoked directly, but only when the button is
                // interactable. A Toggle is flipped. Anything else gets a real press, one frame
                // and a release, so world objects receive OnMouseDown and OnMouseUp.
                if (go.GetComponent<Button>() is Button b) { if (b.interactable) b.onClick.Invoke(); else Console.WriteLine("! " + rest + " is greyed out"); }
                else if (go.GetComponent<Toggle>() is Toggle t) t.isOn = !t.isOn;
                else { Engine.Press(go); Engine.Frame(); Engine.Release(); }
                break;
            }
            case "set":
            {
                // The last '=' separates name from value, so a name may contain '=' but a value
                // may not. Without any '=', eq is -1, Substring throws, and Main prints the
                // message.
                int eq = rest.LastIndexOf('=');
                GameObject go = Named(rest.Substring(0, eq).Trim());
                string value = rest.Substring(eq + 1).Trim();
                if (go.GetComponent<Slider>() is Slider s) s.value = Number(value);
                else if (go.GetComponent<InputField>() is InputField f) { f.text = value; f.onEndEdit.Invoke(value); }
                else if (go.GetComponent<Toggle>() is Toggle t) t.isOn = value == "on" || value == "true";
                else if (go.GetComponent<MaterialDropdown>() is MaterialDropdown d) { d.currentlySelected = int.Parse(value); d.onItemSelected.Invoke(d.currentlySelected); }
                else throw new ArgumentException(go.name + " takes no value");
                break;
            }
            // press leaves the pointer down. A following "hold N" then runs frames with the object
            // pressed, which sends it OnMouseDrag every frame. hold and wait differ only in name.
            case "press": Engine.Press(Named(rest)); break;
            case "hold":
            case "wait": Engine.Run(Number(rest)); break;
            case "drag":
            {
                string[] xy = rest.Split(' ');
                // Two words whose first is a number mean a world point, which is converted to
                // screen space through the main camera. Anything else is looked up as an object
                // name and becomes the UI object under the pointer.
                if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x))
                {
                    // Clearing the UI hover first sends pointer-exit to whatever UI object was
                    // under the pointer before it moves into the world.
                    Engine.SetPointerOverUI(null);
                    Engine.MovePointer(Engine.ScreenPoint(new Vector3(x, Number(xy[1]), 0)));
                }
                else Engine.SetPointerOverUI(Named(rest));
                break;
            }
            case "release": Engine.Release(); break;
            case "wheel": UnityEngine.Input.Scroll(Number(rest)); break;
            case "pinch": UnityEngine.Input.Pinch(Number(rest)); break;
            case "affirm": DialogManager.Affirm(); break;
            case "dismiss": DialogManager.Dismiss(); break;
            // prompt answers an open prompt with the rest of the line as its text. affirm, dismiss
            // and prompt do nothing when no dialog is open.
            case "prompt": DialogManager.Affirm(rest); break;
            default: throw new ArgumentException("Unknown command " + words[0]);
        }
    }

    /// <summary>A part's colour: its text's, else its renderer's material and colour.</summary>
    static string Colour(GameObject go)
    {
        Color32 c;
        string name = "";
        // A TextMeshPro colour takes precedence over a renderer. Only a renderer's material adds
        // its name, and an object with neither prints nothing extra.
        if (go.GetComponent<TMPro.TextMeshPro>() is TMPro.TextMeshPro t) c = t.color;
        else if (go.GetComponent<Renderer>()?.material is Material m) { c = m.color; name = m.name + " "; }
        else return "";
        // Color32 gives bytes, so pure red prints as "colour 255-0-0".
        return ", " + name + "colour " + c.r + "-" + c.g + "-" + c.b;
    }

    public static void PrintScreen()
    {
        Console.WriteLine("== " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + " ==");
        // One object can print several lines, one for each kind of component it carries.
        foreach (GameObject go in Engine.Live)
        {
            if (go.GetComponent<Text>() is Text t && t.enabled && !string.IsNullOrEmpty(t.text)) Console.WriteLine("  " + go.name + ": " + t.text.Replace("\n", " | "));
            if (go.GetComponent<Button>() is Button b && !b.interactable) Console.WriteLine("  " + go.name + ": (greyed out)");
            if (go.tag == "Element" || go.GetComponent<PanelElement>() != null)
            {
                // A part counts as "marked" only while the renderer on its child named Status is
                // enabled. The marker's material name is then printed.
                Renderer r = go.transform.Find("Status")?.GetComponent<Renderer>();
                // The cast to Vector2 drops z, so only the world x and y are printed.
                Console.WriteLine("  [part] " + go.name + " at " + (Vector2)go.transform.position + Colour(go) + (r != null && r.enabled ? ", marked " + r.material.name : ""));
            }
            if (go.GetComponent<Camera>() is Camera c && c.enabled)
                Console.WriteLine("  [camera] " + go.name + (c.orthographic ? " size " + c.orthographicSize : " field of view " + c.fieldOfView));
            if (go.GetComponent<Resize>() != null) Console.WriteLine("  [resized] " + go.name + " scale " + go.transform.localScale);
            if (go.GetComponent<Slider>() is Slider sl) Console.WriteLine("  " + go.name + ": slider at " + sl.value);
            if (go.GetComponent<Image>() is Image i && i.sprite != null) Console.WriteLine("  " + go.name + ": image " + i.sprite.texture.width + "x" + i.sprite.texture.height);
        }
        if (DialogManager.current is Dialog d)
            Console.WriteLine("  [" + (d.isPrompt ? "prompt" : "dialog") + "] " + d.title + ": " + d.body + " (affirm: " + d.affirmativeText + ", dismiss: " + d.dismissiveText + ")");
        if (Cursor.current != null) Console.WriteLine("  [cursor] " + Cursor.current.name);
        if (ToastManager.last != null) Console.WriteLine("  [toast] " + ToastManager.last);
        // The toast is cleared once printed, so each toast appears after just one command.
        ToastManager.last = null;
        foreach (string url in Application.OpenedURLs.Skip(urlsShown)) Console.WriteLine("  [open url] " + url);
        // Remembering the count makes the next call skip these URLs.
        urlsShown = Application.OpenedURLs.Count;
    }
}
