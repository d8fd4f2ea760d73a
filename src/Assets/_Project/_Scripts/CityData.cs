/// <summary>
/// An empty serializable record, of which CityDatabase holds four.
/// </summary>
[System.Serializable]
public class CityData { }
