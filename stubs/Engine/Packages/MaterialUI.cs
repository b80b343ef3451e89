// Stand-in for the MaterialUI package: dropdown, slider, checkbox, switch, tabs, dialogs, toasts and
// screen view, keeping their state so that the host can read and answer them.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace MaterialUI
{
    public class ImageData { }

    public class MaterialDropdown : MonoBehaviour
    {
        public int currentlySelected;
        public UnityEvent<int> onItemSelected = new UnityEvent<int>();
    }

    public class MaterialSlider : MonoBehaviour
    {
        public Slider slider;
        public void OnSliderValueChanged(float value) => slider.value = value;
    }

    public class ToggleBase : MonoBehaviour
    {
        public Toggle toggle;
    }

    public class MaterialCheckbox : ToggleBase { }
    public class MaterialSwitch : ToggleBase { }

    public class TabPage : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class TabView : MonoBehaviour
    {
        public TabPage[] pages = new TabPage[0];
        public int currentPage;

        /// <summary>Shows only the chosen page; an index outside the pages is clamped.</summary>
        public void SetPage(int index)
        {
            currentPage = Math.Max(0, Math.Min(index, pages.Length - 1));
            for (int i = 0; i < pages.Length; i++) pages[i].gameObject.SetActive(i == currentPage);
        }
    }

    public class ScreenView : MonoBehaviour
    {
        public GameObject[] screens = new GameObject[0];
        public int currentScreen;

        public void NextScreen(bool wrap = true)
        {
            if (currentScreen + 1 >= screens.Length && !wrap) return;
            currentScreen = (currentScreen + 1) % Math.Max(1, screens.Length);
            for (int i = 0; i < screens.Length; i++) screens[i].SetActive(i == currentScreen);
        }
    }

    /// <summary>The open dialog: the host reads it and presses a button or types the prompt.</summary>
    public class Dialog
    {
        public string title, body, affirmativeText, dismissiveText;
        public bool isPrompt;
        internal Action onAffirm, onDismiss;
        internal Action<string> onPrompt;
    }

    public static class DialogManager
    {
        public static Dialog current;

        /// <summary>
        /// The icon is ignored and nothing is drawn. The alert only becomes current for the host to
        /// answer with Affirm or Dismiss, whereas MaterialUI shows it on screen.
        /// </summary>
        public static void ShowAlert(string bodyText, Action onAffirmativeButtonClicked, string affirmativeButtonText,
            string titleText, ImageData icon, Action onDismissiveButtonClicked, string dismissiveButtonText) =>
            current = new Dialog { body = bodyText, title = titleText, affirmativeText = affirmativeButtonText, dismissiveText = dismissiveButtonText, onAffirm = onAffirmativeButtonClicked, onDismiss = onDismissiveButtonClicked };

        public static void ShowPrompt(string firstFieldName, Action<string> onAffirmativeButtonClicked, string affirmativeButtonText,
            string titleText, ImageData icon, Action onDismissiveButtonClicked, string dismissiveButtonText) =>
            current = new Dialog { body = firstFieldName, title = titleText, affirmativeText = affirmativeButtonText, dismissiveText = dismissiveButtonText, isPrompt = true, onPrompt = onAffirmativeButtonClicked, onDismiss = onDismissiveButtonClicked };

        public static void Affirm(string promptText = "")
        {
            Dialog d = current;
            current = null;
            if (d == null) return;
            UnityEventBase.Run(() => { if (d.isPrompt) d.onPrompt?.Invoke(promptText); else d.onAffirm?.Invoke(); });
        }

        public static void Dismiss()
        {
            Dialog d = current;
            current = null;
            if (d != null) UnityEventBase.Run(() => d.onDismiss?.Invoke());
        }
    }

    public static class ToastManager
    {
        public static string last;
        /// <summary>
        /// Only the latest text is kept and logged; MaterialUI shows it on screen as a toast.
        /// </summary>
        public static void Show(string content)
        {
            last = content;
            Debug.Log("Toast: " + content);
        }
    }
}
