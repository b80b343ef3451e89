using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FavouriteListManager : MonoBehaviour {

	public ServerAPI serverAPI;
	public GameObject prefabFavouriteElement;
	public GameObject holder;
	// Use this for initialization
	void Start () {
	}
	
	public void OnEnable(){
		// Refetches the list every time this object is enabled, after a 0.2 s delay, in place of the
		// items shown before.
		for (int i = 0; i < holder.transform.childCount; i++) {
			Destroy(holder.transform.GetChild(i).gameObject);
		}
		Invoke ("GetProjects", 0.2f);
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void AddElement(string id,string type, string title, string imageUrl){
		GameObject o = Instantiate (prefabFavouriteElement, holder.transform);
		// Resets scale after parenting under holder.
		o.transform.localScale = new Vector3 (1, 1, 1);

		FavouriteElement f = o.GetComponent<FavouriteElement> ();
		f.Set (id,type,title, imageUrl);
		f.favouriteListManager = this;
	}

	public void RemoveProject(string projectId){

		// Destroy is deferred to frame end, so childCount stays fixed and indexing clears every
		// item. The list stays empty unless removal succeeds and refetches.
		for (int i = 0; i < holder.transform.childCount; i++) {
			Destroy(holder.transform.GetChild(i).gameObject);
		}

		RemoveProject (projectId, this);
	}

	public void GetProjects(){
		string url 		= ServerAPI.SERVER_URL +"projects/getCustomerProjects.json?id="+serverAPI.customerId+"&favourite=1";
		WWW www 		= new WWW(url);
		
		StartCoroutine(GetProjects(www));
	}

	IEnumerator GetProjects(WWW www){
		yield return www;

	
		// A parse failure is caught and logged as an error. Items added before it stay in the list.
		if(www.error == null || www.error == string.Empty){
			try{
				JSONObject j = new JSONObject(www.text);
				
				JSONObject projects = new JSONObject(j["Projects"].ToString());
				
				// Each project needs id, type, title and img fields.
				for(int i=0;i<projects.Count;i++){
					JSONObject project = projects[i];
					AddElement(project["id"].str,project["type"].str,project["title"].str,project["img"].str);
				}
				Debug.Log("WWW GetProject Ok!: "+www.text);
			}catch{
				print("ERROR");
			}
			
		}else{
			Debug.Log("WWW GetProject Error: "+www.error);
		}
		
	}

	public void RemoveProject(string projectId,FavouriteListManager favouriteListManager){
		string url 		= ServerAPI.SERVER_URL +"projects/removeProject.json?id="+projectId;
		WWW www 		= new WWW(url);
		
		StartCoroutine(RemoveProject(www,favouriteListManager));
	}

	IEnumerator RemoveProject(WWW www,FavouriteListManager favouriteListManager){
		yield return www;
		if(www.error == null || www.error == string.Empty){
			Debug.Log("WWW RemoveProject Ok!: "+www.text);
			// Refills the list that RemoveProject cleared.
			GetProjects();

		}else{
			Debug.Log("WWW RemoveProject Error: "+www.error);
		}
	}
}
