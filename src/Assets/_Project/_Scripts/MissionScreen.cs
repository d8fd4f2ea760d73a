/// <summary>
/// A window that registers itself as instance in Awake; GoBack closes it.
/// </summary>
public class MissionScreen : StandardWindow {
    public static MissionScreen instance;

    void Awake() {
        instance = this;
    }

    public void GoBack() {
        Close();
    }
}
