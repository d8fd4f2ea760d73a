/*
 * Singleton holding ten ascending experience thresholds, from 100 up to 4000.
 */
using UnityEngine;

public class Constants : MonoBehaviour {
    public static Constants instance;
    public int[] ExperienceRequired = { 100, 250, 450, 700, 1000, 1400, 1900, 2500, 3200, 4000 };

    void Awake() {
        instance = this;
    }
}
