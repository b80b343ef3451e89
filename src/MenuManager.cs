/*
 * Keeps the main menu and the elements menu from being open together. Each open button toggles its
 * own menu and closes whichever menu is open before opening one. Either menu may be unassigned;
 * the null checks then skip it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{

    public Menu menu;
    public Menu elementsMenu;

    public void CloseAll()
    {
        if (menu != null)
        {
            if (menu.isOpen)
            {
                menu.Close();
            }
        }

        if (elementsMenu != null)
        {
            if (elementsMenu.isOpen)
            {
                elementsMenu.Close();
            }
        }
    }

    public void OpenMenu()
    {
        if (menu != null)
        {
            if (menu.isOpen)
            {
                menu.Close();
            }
            else
            {
                // Here CloseAll can only close the elements menu, since this menu is already known
                // to be closed.
                CloseAll();
                menu.Open();
            }
        }
    }

    public void OpenElementsMenu()
    {
        if (elementsMenu != null)
        {
            if (elementsMenu.isOpen)
            {
                elementsMenu.Close();
            }
            else
            {
                CloseAll();
                elementsMenu.Open();
            }
        }
    }

}
