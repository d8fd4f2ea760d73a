/*
 * A coroutine that adds three jobs for a trucker, one per frame, each from the trucker's current
 * city to a random other city.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class JobManager : MonoBehaviour {
    public static JobManager instance;
    public List<Job> Jobs;

    void Awake() {
        instance = this;
    }

    public IEnumerator GiveThreeJobs(TruckerData trucker) {
        var cities = CityDatabase.instance.cityDataList;
        for(int i = 0; i < 3; i++) {
            CityData to;
            do {
                to = cities[Random.Range(0, cities.Count)];
            } while(to == trucker.CurrentLocation);
            Jobs.Add(new Job { trucker = trucker, from = trucker.CurrentLocation, to = to });
            yield return null;
        }
    }
}
