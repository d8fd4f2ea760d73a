/// <summary>
/// A window whose CloseLicenseUpgrade only calls the inherited Close method.
/// </summary>
public class LicenseUpgrade : StandardWindow {
    public void CloseLicenseUpgrade() {
        Close();
    }
}
