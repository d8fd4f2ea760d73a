/*
 * Start, which runs after the scene's Awake calls, calls unlock on every button. Save stores one
 * 0/1 flag per button, keyed by array index, e.g. EmpireButton2.
 */
using UnityEngine;

public class EmpireManager : MonoBehaviour {
    public static EmpireManager instance;
    public Canvas EmpireCanvas;
    public UnlockButton[] Buttons;

    void Awake() {
        instance = this;
    }

    void Start() {
        UnlockButtons();
    }

    public void UnlockButtons() {
        foreach(var button in Buttons) button.unlock();
    }

    public void Save() {
        for(int i = 0; i < Buttons.Length; i++) {
            PlayerPrefs.SetInt("EmpireButton" + i, Buttons[i].isGone ? 1 : 0);
        }
        PlayerPrefs.Save();
    }
}
