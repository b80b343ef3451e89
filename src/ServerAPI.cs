using System;
using UnityEngine;

/// <summary>
/// The shop server's address and the signed-in customer, as the sign-in stored them.
/// </summary>
public class ServerAPI : MonoBehaviour {

    // Set by the environment variable SERVER_URL; paths are appended to it.
    public static string SERVER_URL = Environment.GetEnvironmentVariable("SERVER_URL") ?? "http://127.0.0.1:5080/";

    // -1 while nobody is signed in.
    public int customerId = -1;
    public string customerEmail;
    public string projectId;

    void Awake () {
        customerId = PlayerPrefs.GetInt("customer_id", -1);
        customerEmail = PlayerPrefs.GetString("customer_email", string.Empty);
    }
}
