/// <summary>
/// Plain record linking a trucker to a trip's start and destination cities.
/// </summary>
public class Job {
    public TruckerData trucker;
    public CityData from;
    public CityData to;
}
