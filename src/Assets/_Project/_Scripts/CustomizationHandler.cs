/*
 * Gives each level button its position and selects only the one at OwnedLevel; e.g. OwnedLevel 2
 * selects the third button, and an out-of-range value selects none.
 */
using UnityEngine;

public class CustomizationHandler : MonoBehaviour {
    public static CustomizationHandler instance;
    public UpgradeSelectButton[] LevelButtons;
    public int OwnedLevel;

    void Awake() {
        instance = this;
    }

    public void ValidateSetup() {
        for(int i = 0; i < LevelButtons.Length; i++) {
            LevelButtons[i].SetButton(i);
            LevelButtons[i].SetSelection(i == OwnedLevel);
        }
    }
}
