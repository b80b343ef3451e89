using UnityEngine;

/// <summary>
/// Marks a part's status child (the placement marker), which the AR view strips.
/// </summary>
public class Status : MonoBehaviour {
}
