using UnityEngine;

/// <summary>
/// Lets different dropdown controls serve the same Clear, Add and value calls.
/// </summary>
public abstract class QuarolinDropdown : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public abstract void Clear();
	public abstract void Add(object value);
	public abstract int value{get;set;}
}
