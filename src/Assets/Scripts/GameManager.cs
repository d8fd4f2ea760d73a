/*
 * Singleton set in Awake that exposes two shared GPS materials.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
    public static GameManager instance;
    public Material gpsRoadsMaterial;
    public Material gpsGrassMaterial;

    void Awake() {
        instance = this;
    }
}
