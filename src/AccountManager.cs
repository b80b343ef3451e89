/*
 * Drives an account settings screen. It mirrors and stores the guide preference in PlayerPrefs,
 * shows the app version, and handles logout, AR marker orders, and language and currency changes.
 * Logout and marker orders first go through a DialogManager dialog, and that dialog's callback
 * does the real work. A marker order is validated, posted as a form, and its reply is read in a
 * coroutine. Language and currency choices write the "CURRENCY" PlayerPrefs key and then load the
 * "Mobile Menu" scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using MaterialUI;
using UnityEngine.UI;
using I2.Loc;

public class AccountManager : MonoBehaviour {

    public MaterialSwitch guideSwitch;

    public Text versionText;

	// Use this for initialization
	void Start () {

        // The stored flag means "do not show", so the switch shows its inverse: 1 turns it off,
        // while 0 or a missing key (default 0) turns it on.
        int guideState = PlayerPrefs.GetInt("guide_dont_show", 0);

        if (guideState == 1)
        {
            guideSwitch.toggle.isOn = false;
        }
        else
        {
            guideSwitch.toggle.isOn = true;
        }

        if (versionText != null) {
            versionText.text = Application.version;
        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void Logout()
    {
        // The lambda passed here is the confirm action, and LogoutConfirmed is reached only
        // through it.
        DialogManager.ShowAlert(Utility.GetLoc("Logout Message"), () =>
        {
            LogoutConfirmed();
        },
        Utility.GetLoc("Logout Confirm"),
        ScriptLocalization.Get("Logout"),
        null,
        null,
        Utility.GetLoc("Cancel")
        );
    }

    void LogoutConfirmed()
    {
        // Deletes every stored key, including the guide, currency and project_id values written
        // elsewhere in this code, before the start scene loads.
        PlayerPrefs.DeleteAll();
        SceneManager.LoadScene("Start Mobile");
    }

    public void SetGuideShow(bool value)
    {
        // Inverse of Start: switch on (true) stores 0, switch off stores 1.
        if (!value)
        {
            PlayerPrefs.SetInt("guide_dont_show", 1);
        }
        else
        {
            PlayerPrefs.SetInt("guide_dont_show", 0);
        }
    }

    public void OrderARMarker()
    {
        // The prompt's callback hands the typed text to the string overload, and validation
        // happens there, not here.
        DialogManager.ShowPrompt("Email", (string inputFieldValue) =>
        {

            OrderARMarker(inputFieldValue);



        }, Utility.GetLoc("Order AR Marker"), Utility.GetLoc("Order AR Marker Message"), null, null, Utility.GetLoc("Cancel"));
    }

    public void OrderARMarker(string email)
    {

        string url = ServerAPI.SERVER_URL + "api/orderMarker.json";
        WWWForm form = new WWWForm();

        form.AddField("email", email);


        // The form is built before validation, but the request is sent only for an address
        // Utility.IsEmail accepts; otherwise a toast reports the format and nothing is posted.
        if (Utility.IsEmail(email))
        {
            WWW www = new WWW(url, form);
            StartCoroutine(OrderARMarker(www));
        }
        else
        {
            ToastManager.Show(Utility.GetLoc("Wrong email format"));
        }
    }


    IEnumerator OrderARMarker(WWW www)
    {
        // Waits until the request completes; an error that is null or empty counts as success.
        yield return www;

        if (www.error == null || www.error == string.Empty)
        {
            Debug.Log("WWW Ok!: " + www.text);
            JSONObject jsonResponse = new JSONObject(www.text);
            if (jsonResponse != null)
            {
                // A reply with an "errors" field goes to Utility.ShowError; otherwise the toast
                // appears only if a "response" field is present.
                if (!jsonResponse.HasField("errors"))
                {
                    JSONObject response = jsonResponse["response"];
                    if (response != null)
                    {
                        ToastManager.Show("Marker sent");

                    }
                }
                else
                {
                    Utility.ShowError(jsonResponse);
                }
            }
        }
        else
        {
            print("ERROR");
            print("" + www.error);
        }
    }



    public void ChangeLanguage(int option)
    {

        // Option 0 selects English with EUR and option 1 selects Polish with PLN; any other value
        // changes nothing but still loads the menu scene.
        switch (option)
        {
            case 0:
                I2.Loc.LocalizationManager.CurrentLanguage = "English";
                PlayerPrefs.SetString("CURRENCY", "EUR");
                break;

            case 1:
                I2.Loc.LocalizationManager.CurrentLanguage = "Polish";
                PlayerPrefs.SetString("CURRENCY", "PLN");
                break;

        }

        SceneManager.LoadScene("Mobile Menu");

        SceneManager.UnloadSceneAsync(SceneManager.GetActiveScene());
    }

    public void ChangeCurrency(int option)
    {
        switch (option)
        {
            case 0:
                PlayerPrefs.SetString("CURRENCY", "EUR");
                break;

            case 1:
                PlayerPrefs.SetString("CURRENCY", "PLN");
                break;

        }

        SceneManager.LoadScene("Mobile Menu");

        SceneManager.UnloadSceneAsync(SceneManager.GetActiveScene());
    }


}
