/*
 * Serializable record of one trucker; randomize fills its face, image, name and location from
 * TruckerDatabase and CityDatabase.
 */
using UnityEngine;

[System.Serializable]
public class TruckerData {
    public EmployeeSlot mySlot;
    public int imgIndex;
    public Sprite truckerImage;
    public string humanName;
    public bool hasPenis;
    public int onJob = -1;
    public CityData CurrentLocation;

    public void randomize() {
        var database = TruckerDatabase.instance;
        var cities = CityDatabase.instance.cityDataList;
        // Integer Random.Range excludes its max, so indexes stay in range, but the face array, the
        // name array and the city list must each be non-empty.
        imgIndex = Random.Range(0, database.maleTruckerFaces.Length);
        truckerImage = database.maleTruckerFaces[imgIndex];
        humanName = database.names[Random.Range(0, database.names.Length)];
        CurrentLocation = cities[Random.Range(0, cities.Count)];
    }
}
