/*
 * One row of the favourites list. Set stores the id and type, shows the title and starts loading
 * the image from its URL. RemoveProject asks for confirmation and only then has the owning list
 * manager delete the project by id. StartEditor saves the id under "project_id" and loads the
 * editor scene for its type.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FavouriteElement : MonoBehaviour {

	public FavouriteListManager favouriteListManager;
	public string id;
	public string type;
	public Text title;
	public ImageWWW image;

	public void Set(string id,string type,string title,string imageUrl)
	{

		this.id = id;
		this.type = type;
		this.title.text = title;
		image.LoadImageFromWWW (imageUrl);
	}

	public void RemoveProject(){
		MaterialUI.DialogManager.ShowAlert(Utility.GetLoc("Remove project?"), delegate() {
			SendProjectToRemove();
		},
		            Utility.GetLoc("Remove Confirm"),
		            Utility.GetLoc("Removing project"),
		            null,
		            null,
		            Utility.GetLoc("Cancel"));
	}


	void SendProjectToRemove(){
		favouriteListManager.RemoveProject (id);
	}

	public void StartEditor(string scene){
		PlayerPrefs.SetString ("project_id", id);
		// Types other than "panel" and "number" save the id but load no scene.
		if (type == "panel") {
			SceneManager.LoadSceneAsync("PanelEditor");
		}else if (type == "number") {
			SceneManager.LoadSceneAsync("NumberEditor");
		}
	}
}
