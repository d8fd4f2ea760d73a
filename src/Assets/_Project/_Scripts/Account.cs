/*
 * Holds the player's currencies, progress and settings. Save writes each public int field to
 * PlayerPrefs under its field name, and License as a string.
 */
using UnityEngine;

public class Account : MonoBehaviour {
    public static Account instance;
    public int SoftCurrency;
    public int HardCurrency;
    public int Fuel;
    public int PlayerLevel;
    public int Experience;
    public int SoundMuted;
    public int NoAds;
    public int EmpireStage;
    public string License;

    void Awake() {
        instance = this;
    }

    public void Save() {
        // GetFields also returns the static instance field, but only int fields pass the type
        // check.
        foreach(var field in GetType().GetFields()) {
            if(field.FieldType == typeof(int)) PlayerPrefs.SetInt(field.Name, (int)field.GetValue(this));
        }
        PlayerPrefs.SetString("License", License);
        PlayerPrefs.Save();
    }
}
