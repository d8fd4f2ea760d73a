/*
 * Singleton holding trucker face sprites and a default list of four names.
 */
using UnityEngine;

public class TruckerDatabase : MonoBehaviour {
    public static TruckerDatabase instance;
    public Sprite[] maleTruckerFaces;
    public string[] names = { "Jack Miller", "Hank Walker", "Joe Porter", "Bill Carter" };

    void Awake() {
        instance = this;
    }
}
