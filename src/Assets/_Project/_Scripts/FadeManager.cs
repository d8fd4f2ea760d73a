/*
 * Singleton set in Awake that holds the inTransition flag.
 */
using UnityEngine;

public class FadeManager : MonoBehaviour {
    public static FadeManager instance;
    public bool inTransition;

    void Awake() {
        instance = this;
    }
}
