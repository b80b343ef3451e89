/*
 * Tests share one shop server, started on the first construction and reused for the rest of the
 * process, and each constructor then points the client at it and wipes leftover prefs, dialog,
 * toast, URL, language and error state. The helpers find objects by name, drive buttons, sliders
 * and dropdowns, and advance the engine clock after each action so its effects settle before
 * assertions. Parallel runs are off because this state is static.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using MaterialUI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine state with the shop server's stand-in running on a free
/// loopback port, and opens scenes as the program does.
/// </summary>
public abstract class Job
{
    /// <summary>
    /// Null until the first test runs; afterwards it holds the base URL every later test reuses.
    /// </summary>
    static string server;

    protected Job()
    {
        if (server == null)
        {
            // Port 0 lets the OS choose a free port; the listener stops so the server can bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            server = "http://127.0.0.1:" + port + "/";
            Scenes.Register();
            string root = Path.GetDirectoryName(Scenes.ResourcesDir.TrimEnd('/'))!;
            // Wait blocks until the server is listening, so the first request cannot arrive early.
            ShopServer.Shop.Build(new[] { "--urls", server, "--Seed", Path.Combine(root, "stubs", "ShopServer", "seed.json"),
                "--Pricing", Path.Combine(Scenes.ResourcesDir, "pricing.json") }).StartAsync().Wait();
        }
        ServerAPI.SERVER_URL = server;
        PlayerPrefs.DeleteAll();
        DialogManager.current = null;
        ToastManager.last = null;
        Application.OpenedURLs.Clear();
        I2.Loc.LocalizationManager.CurrentLanguage = "English";
        Application.systemLanguage = SystemLanguage.English;
        Engine.Errors.Clear();
    }

    protected static void SignIn(int customer)
    {
        PlayerPrefs.SetInt("customer_id", customer);
        PlayerPrefs.SetString("customer_email", "customer" + customer + "@example.com");
    }

    protected static void Open(string scene, float seconds = 1)
    {
        Engine.LoadScene(scene);
        Engine.Run(seconds);
    }

    /// <summary>
    /// Returns the most recently listed match; LINQ's Last throws when nothing has that name.
    /// </summary>
    protected static GameObject Named(string name) => Engine.All.Last(o => o.name == name);
    protected static string TextOf(string name) => Named(name).GetComponent<Text>().text;
    protected static T Find<T>(string name) where T : Component => Named(name).GetComponent<T>();

    protected static void Tap(string name)
    {
        Find<Button>(name).onClick.Invoke();
        Engine.Run(0.5f);
    }

    protected static void Set(string name, float value)
    {
        GameObject go = Named(name);
        // The float is truncated to an index, so 2.7 selects item 2.
        if (go.GetComponent<MaterialDropdown>() is MaterialDropdown d) { d.currentlySelected = (int)value; d.onItemSelected.Invoke((int)value); }
        else go.GetComponent<Slider>().value = value;
        Engine.Run(0.5f);
    }

    protected static string[] Texts(string name) => Engine.Live.Where(o => o.name == name).Select(o => o.GetComponent<Text>().text).ToArray();
}
