using UnityEngine;

public class JSONManager : MonoBehaviour {
	
	public QuarolinProduct lpm;

	/// <summary>
	/// Returns the project JSON produced by lpm.
	/// </summary>
	public string SaveJSON(){
		return lpm.GetJSON ();
	}
}
