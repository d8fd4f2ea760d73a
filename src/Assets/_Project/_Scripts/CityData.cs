[System.Serializable]
public class CityData {
    public string cityName;
}
