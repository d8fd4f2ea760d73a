/*
 * Holds owned truck ids, starting with truck 0, and saves them as one comma-joined string, e.g.
 * "0,3,5".
 */
using UnityEngine;
using System.Collections.Generic;

public class Database : MonoBehaviour {
    public static Database instance;
    public List<int> OwnedTrucks = new List<int> { 0 };

    void Awake() {
        instance = this;
    }

    public void Save() {
        PlayerPrefs.SetString("OwnedTrucks", string.Join(",", OwnedTrucks));
        PlayerPrefs.Save();
    }
}
