/*
 * Only writes each event to the Unity log, e.g. "Analytics event: Shop / Open".
 */
using UnityEngine;

public class AnalyticsManager : MonoBehaviour {
    public static AnalyticsManager instance;

    void Awake() {
        instance = this;
    }

    public void CreateEvent(string category, string action) {
        Debug.Log("Analytics event: " + category + " / " + action);
    }
}
