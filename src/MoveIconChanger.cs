using UnityEngine;

public class MoveIconChanger : MonoBehaviour
{
    public bool isEnter;

    /// <summary>
    /// A null texture in OnMouseExit restores the default cursor; hotspot at the top-left corner.
    /// </summary>
    public Texture2D cursorTexture;

    private void OnMouseEnter()
    {
        isEnter = true;
        Cursor.SetCursor(cursorTexture, Vector2.zero, CursorMode.ForceSoftware);
    }
    private void OnMouseExit()
    {
        isEnter = false;
        Cursor.SetCursor(null, Vector2.zero, CursorMode.ForceSoftware);
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
