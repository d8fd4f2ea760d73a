/*
 * Keeps achievement counters in PlayerPrefs.
 */
using UnityEngine;

public class AchievementManager : MonoBehaviour {
    public static AchievementManager instance;

    public enum AchievementType { BuyIAP }

    void Awake() {
        instance = this;
    }

    public void IncrementAchievement(AchievementType type, int amount) {
        // The key is the enum name, e.g. AchievementBuyIAP; a missing key reads as 0, so a first
        // increment of 1 stores 1.
        PlayerPrefs.SetInt("Achievement" + type, PlayerPrefs.GetInt("Achievement" + type) + amount);
    }
}
