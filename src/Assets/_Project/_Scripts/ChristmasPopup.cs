/// <summary>
/// A StandardWindow subclass that adds no members of its own.
/// </summary>
public class ChristmasPopup : StandardWindow { }
