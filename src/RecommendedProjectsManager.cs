/*
 * Fills a holder with recommended project tiles for one type when the scene starts, and opens a
 * chosen project in the editor scene that fits that type. The request carries the type both in the
 * query and as a form field. Each result becomes a tile that calls OpenProject when opened.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class RecommendedProjectsManager : MonoBehaviour {

    public string type;
    public Transform holder;

    public GameObject prefabRecommendedProjectElement;

    public MainMenuManager mainMenuManager;

    public void GetRecommendedProjects(string type) {
        string url = ServerAPI.SERVER_URL + "api/getRecommendedProjects.json?type=" + type;
        WWWForm form = new WWWForm();
        form.AddField("type", type);

        WWW www = new WWW(url, form);
        StartCoroutine(GetRecommendedProjects(www));
    }
    private void Start () {
        GetRecommendedProjects(type);
    }

    private IEnumerator GetRecommendedProjects (WWW www) {
        yield return www;

        // check for errors
        if (www.error == null || www.error == string.Empty) {
            Debug.Log("WWW AddProject Ok!: " + www.text);

            JSONObject jsonObject = new JSONObject(www.text);


            // Tiles are appended without clearing the holder, so each call adds a full set.
            for (int i = 0; i < jsonObject.Count; i++) {
                JSONObject item = jsonObject[i];
                string projectId = item["projectId"].str;
                string photo = item["photo"].str;
                string title = string.Empty;

                // The title follows the current language, titlePL for Polish and titleEN
                // otherwise; a missing field leaves it empty, which hides the tile's caption.
                if (I2.Loc.LocalizationManager.CurrentLanguage == "Polish") {
                    if (item.HasField("titlePL")) {
                        title = item["titlePL"].str;
                    }
                } else {
                    if (item.HasField("titleEN")) {
                        title = item["titleEN"].str;
                    }
                }
                print("ID = " + item.ToString());
                GameObject recommendedProject = Instantiate(prefabRecommendedProjectElement, holder);
                recommendedProject.GetComponent<RecommendedProjectsElement>().Set(this, projectId, photo, title);
            }
        } else {
            Debug.Log("WWW AddProject Error: " + www.error);
        }
    }

    public void OpenProject (string projectId) {
        // The project id is stored first; a type other than panel or number stores the id but
        // loads no scene.
        mainMenuManager.SetProjectId(projectId);
        if (type == "panel") {
            mainMenuManager.LoadScene("PanelEditor");
        } else if (type == "number") {
            mainMenuManager.LoadScene("NumberEditor");
        }
    }

}
