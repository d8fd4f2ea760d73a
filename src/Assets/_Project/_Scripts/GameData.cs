/*
 * Singleton set in Awake that holds the IsTutorial flag.
 */
using UnityEngine;

public class GameData : MonoBehaviour {
    public static GameData instance;
    public bool IsTutorial;

    void Awake() {
        instance = this;
    }
}
