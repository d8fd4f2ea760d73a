/*
 * Holds a list of four empty city records and exposes, statically, the instance that last ran
 * Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class CityDatabase : MonoBehaviour {
    public static CityDatabase instance;
    public List<CityData> cityDataList = new List<CityData> { new CityData(), new CityData(), new CityData(), new CityData() };

    void Awake() {
        instance = this;
    }
}
