/*
 * Swaps between two icon objects so that exactly one of the open or close icons is active after
 * each call.
 */
using UnityEngine;

public class ButtonChangeIcon : MonoBehaviour
{
    public GameObject iconOpen;
    public GameObject iconClose;

    public void SetIconOpen() {
        iconOpen.SetActive(true);
        iconClose.SetActive(false);
    }

    public void SetIconClose()
    {
        iconOpen.SetActive(false);
        iconClose.SetActive(true);
    }
}
