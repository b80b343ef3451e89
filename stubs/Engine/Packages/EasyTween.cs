// Stand-in for EasyTween (UITween): each call toggles the animated object between open (shown) and
// closed (hidden); nothing is animated.
using UnityEngine;

public class EasyTween : MonoBehaviour
{
    public GameObject rectTransform;
    public float duration = 0.3f;
    public bool opened;

    public void OpenCloseObjectAnimation()
    {
        opened = !opened;
        if (rectTransform != null) rectTransform.SetActive(opened);
    }

    public float GetAnimationDuration() => duration;
}
