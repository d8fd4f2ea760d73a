/*
 * Enables the one canvas equal to window and disables the other two; a null or unrelated canvas
 * disables all three.
 */
using UnityEngine;

public class UIManager : MonoBehaviour {
    public static UIManager instance;
    public Canvas EmployeesWindow;
    public Canvas WorldmapWindow;
    public Canvas MainMenuWindow;

    void Awake() {
        instance = this;
    }

    public void OpenSpecific(Canvas window) {
        foreach(var w in new[] { EmployeesWindow, WorldmapWindow, MainMenuWindow }) w.enabled = w == window;
    }
}
