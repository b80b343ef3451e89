using UnityEngine;

/// <summary>
/// The web sign-in screen's manager; the sign-in itself is not part of these scripts.
/// </summary>
public class LoginWebManager : MonoBehaviour {
}
