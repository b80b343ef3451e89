// Stand-in for UniWebView: only the members CartManager's handlers name, so they compile.
using UnityEngine;

public enum UniWebViewTransitionEdge { None, Top, Left, Bottom, Right }

public class UniWebViewMessage
{
    public string rawMessage;
    public string path;
}

public class UniWebView : MonoBehaviour
{
    public bool Show(bool fade, UniWebViewTransitionEdge edge, float duration) => true;
}
