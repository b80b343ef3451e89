/*
 * A class with no fields whose constructor takes no arguments and does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using MaterialUI;

public class PanelElementManager {

    public PanelElementManager () {
    }
}
