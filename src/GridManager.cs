using UnityEngine;

public class GridManager : MonoBehaviour {

	/// <summary>
	/// Static, so one sprite is shared by every GridManager.
	/// </summary>
	public static Sprite sprite;

	public static void ShowGrid(){
	
	}

	public static void HideGrid(){
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
