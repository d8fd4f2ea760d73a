/*
 * Shows or hides the garage and tracks CurrentTruck, which UnlockTruck adds to the owned list at
 * most once.
 */
using UnityEngine;

public class Garage : MonoBehaviour {
    public static Garage instance;
    public int CurrentTruck;

    void Awake() {
        instance = this;
    }

    public void OpenGarage() {
        gameObject.SetActive(true);
        // Runs after activation so the back-button check already sees the garage as open.
        MenuManager.instance.CheckCurrentScreen();
    }

    public void CloseGarage() {
        gameObject.SetActive(false);
    }

    public void SetTruckTo(int truck) {
        CurrentTruck = truck;
    }

    public void UnlockTruck() {
        if(!Database.instance.OwnedTrucks.Contains(CurrentTruck)) Database.instance.OwnedTrucks.Add(CurrentTruck);
    }
}
