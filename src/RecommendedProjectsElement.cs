/*
 * One tile in the recommended projects list. Set loads the thumbnail from a URL, stores the
 * project id and the owning manager, and shows the title; Open hands the id back to that manager,
 * so Set must run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecommendedProjectsElement : MonoBehaviour {

    public ImageWWW imageWWW;

    public string projectId;

    public GameObject textBackground;

    public Text titleText;

    private RecommendedProjectsManager recommendedProjectsManager;

    public void Set(RecommendedProjectsManager recommendedProjectsManager, string projectId, string url, string title) {
        imageWWW.LoadImageFromWWW(url);
        this.projectId = projectId;
        this.recommendedProjectsManager = recommendedProjectsManager;
    
        titleText.text = title;
        // An empty title hides the caption backdrop; the manager passes an empty title when the
        // item has no title in the current language.
        if (title == string.Empty) {
            textBackground.SetActive(false);
        }
    }

    public void Open () {
        recommendedProjectsManager.OpenProject(projectId);
    }

}
