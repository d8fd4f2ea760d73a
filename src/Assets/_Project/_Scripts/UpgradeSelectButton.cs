/*
 * Shows an upgrade level as a one-based label and toggles its selection highlight.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeSelectButton : MonoBehaviour {
    public Text Level;
    public GameObject Selection;

    public void SetButton(int level) {
        Level.text = "LEVEL " + (level + 1);
    }

    public void SetSelection(bool state) {
        Selection.SetActive(state);
    }
}
