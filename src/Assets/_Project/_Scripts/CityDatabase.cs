using UnityEngine;
using System.Collections.Generic;

public class CityDatabase : MonoBehaviour {
    public static CityDatabase instance;
    public List<CityData> cityDataList = new List<CityData> {
        new CityData { cityName = "Hamburg" }, new CityData { cityName = "Berlin" },
        new CityData { cityName = "Munich" }, new CityData { cityName = "Rotterdam" }
    };

    void Awake() {
        instance = this;
    }
}
