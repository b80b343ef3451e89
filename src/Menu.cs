/*
 * Slide-out menu panel. Open and Close set isOpen, show or hide the background button, swap the
 * toggle icon and call the same OpenCloseObjectAnimation, so callers such as MenuManager check
 * isOpen before choosing which to call.
 */
using MaterialUI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    public bool isOpen;

    public ButtonChangeIcon button;

    public GameObject backgroundButton;
    public EasyTween animation;

    public void Open()
    {
        isOpen = true;
        backgroundButton.SetActive(true);

        button.SetIconClose();

        animation.OpenCloseObjectAnimation();
    }

    public void Close()
    {
        isOpen = false;
        backgroundButton.SetActive(false);

        button.SetIconOpen();

        animation.OpenCloseObjectAnimation();
    }

    private void ReturnToMenu()
    {
        SceneManager.LoadSceneAsync("Mobile Menu");
    }

    public void MenuReturnButton()
    {
        // Only the passed callback leaves the scene; it loads "Mobile Menu" without saving.
        DialogManager.ShowAlert(
                    Utility.GetLoc("Unsaved changes will be lost"), 
                    null, 
                    Utility.GetLoc("No, stay here"),
                    Utility.GetLoc("Back to menu"),
                    null,
                    () =>
                    {
                        ReturnToMenu();
                    },
                    Utility.GetLoc("Yes, back to menu")
                    );
    }
}
