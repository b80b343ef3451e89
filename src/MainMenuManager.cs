/*
 * Drives the main menu: it loads scenes by name, stores the chosen project id in PlayerPrefs, and
 * opens the cart when the "show_cart" flag is set. When an update panel is assigned, it asks the
 * server for the app version and shows the panel if that version differs from the local one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuManager : MonoBehaviour
{
    public GameObject updatePanel;
    public GameObject cartScreen;

    public void LoadScene(string scene)
    {
        SceneManager.LoadSceneAsync(scene);
    }

    public void SetProjectId(string projectId)
    {
        PlayerPrefs.SetString("project_id", projectId);
    }

    void Start()
    {
        // An editor asks for the cart through "show_cart" before it returns to this scene.
        if (PlayerPrefs.GetInt("show_cart", 0) == 1)
        {
            // The flag is cleared before the cart is shown, so the cart opens on this return to
            // the menu only.
            PlayerPrefs.SetInt("show_cart", 0);
            cartScreen.SetActive(true);
        }
        if(updatePanel != null)
        {
            CheckUpdate();
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }



    public void CheckUpdate()
    {
        // The version request always sends platform=android. Creating the WWW starts the request,
        // and the coroutine overload waits for it.
        var url = ServerAPI.SERVER_URL + "api/getAppVersion.json";

        url += "?platform=android";

        WWW www = new WWW(url);

        StartCoroutine(CheckUpdate(www));
    }
    public void UpdateVersion()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.lekkodesign.quarolin&hl=pl");
    }
    private IEnumerator CheckUpdate(WWW www)
    {
        yield return www;

        // A null or empty error counts as success; any other error is only printed.
        if (www.error == null || www.error == string.Empty)
        {
            Debug.Log("WWW Ok!: " + www.text);
            JSONObject jsonObject = new JSONObject(www.text);

            if (jsonObject != null)
            {
                if (!jsonObject.HasField("errors"))
                {
                    JSONObject responseObject = jsonObject["response"];
                    
                    if (responseObject != null)
                    {
                        string localVersion = Application.version;
                        // Defaulting to the local version means a response without "version" never
                        // shows the panel. Any string that differs, higher or lower, does show it.
                        var serverVersion = localVersion;
                        
                        if (responseObject.HasField("version"))
                        {
                            serverVersion = responseObject["version"].str;
                        }

                        
                        
                        print("Local Version=" + localVersion);
                        print("Server Version=" + serverVersion);


                        if (serverVersion != localVersion)
                        {
                            updatePanel.SetActive(true);

                        }
                    }
                }
                else
                {
                    Utility.ShowError(jsonObject);
                }
            }
        }
        else
        {
            print("ERROR");
            print(string.Empty + www.error);
        }
    }
}
