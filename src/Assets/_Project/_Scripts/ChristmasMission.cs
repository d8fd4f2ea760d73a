/*
 * Shows OpenCard only while the owned truck list contains Truck.
 */
using UnityEngine;

public class ChristmasMission : MonoBehaviour {
    public int Truck;
    public GameObject OpenCard;

    public void SetCard() {
        OpenCard.SetActive(Database.instance.OwnedTrucks.Contains(Truck));
    }
}
