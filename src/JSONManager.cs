using System.Collections;
using UnityEngine;

public class JSONManager : MonoBehaviour {
	
	public QuarolinProduct lpm;

	/// <summary>
	/// Opens the project named by "project_id": an empty id starts a new one, any other is fetched
	/// from the server and loaded.
	/// </summary>
	IEnumerator Start(){
		string projectId = PlayerPrefs.GetString ("project_id", string.Empty);
		if (projectId == string.Empty) {
			lpm.LoadEmpty ();
			yield break;
		}

		WWW www = new WWW (ServerAPI.SERVER_URL + "projects/getProject.json?id=" + projectId);
		yield return www;

		if (www.error == null || www.error == string.Empty) {
			lpm.LoadFromJSON (new JSONObject (www.text));
		} else {
			Debug.Log ("WWW GetProject Error: " + www.error);
		}
	}

	/// <summary>
	/// Returns the project JSON produced by lpm.
	/// </summary>
	public string SaveJSON(){
		return lpm.GetJSON ();
	}
}
