/*
 * Central menu singleton: it opens the shop, license, quit, video-error and rating windows,
 * formats money and toggles sound. It also decides whether the top bar shows a back button.
 */
using UnityEngine;
using System.Globalization;

public class MenuManager : MonoBehaviour {
    public static MenuManager instance;
    public TopBar topBar;
    public LicenseUpgrade licenseUpgrade;
    public StandardWindow Shop;
    public StandardWindow QuitConfirm;
    public StandardWindow VideoError;
    public StandardWindow AskForRating;
    public UnibillMenuItem[] SpecialOffers;

    void Awake() {
        instance = this;
        // topBar must be assigned in the scene, because Init is called during Awake.
        topBar.Init();
    }

    public string ConvertToMoney(int amount) {
        // The invariant culture gives comma groups and no decimals, so 1234567 becomes
        // "1,234,567".
        return amount.ToString("N0", CultureInfo.InvariantCulture);
    }

    public void DisableSounds(bool state) {
        AudioListener.volume = state ? 0 : 1;
        Account.instance.SoundMuted = state ? 1 : 0;
        Account.instance.Save();
    }

    public void OpenShop() {
        Shop.Open();
        UnibillManager.instance.OpenShop();
    }

    public void OpenUpgradeLicense() {
        licenseUpgrade.Open();
        CheckCurrentScreen();
    }

    public void OpenQuitConfirm() {
        QuitConfirm.Open();
    }

    public void OpenVideoError() {
        VideoError.Open();
    }

    public void CheckCurrentScreen() {
        // activeSelf reads each object's own flag, so a screen counts as open even while its
        // parent is inactive.
        topBar.ShowBackButton(Garage.instance.gameObject.activeSelf || EmpireManager.instance.EmpireCanvas.gameObject.activeSelf
            || licenseUpgrade.gameObject.activeSelf || MissionScreen.instance.gameObject.activeSelf);
    }

    public void CheckAskForRating() {
        // The flag is set before opening, so the prompt appears at most once while the stored
        // preferences last.
        if(PlayerPrefs.GetInt("AskedForRating") == 1) return;
        PlayerPrefs.SetInt("AskedForRating", 1);
        AskForRating.Open();
    }

    public void SetSpecialOffers() {
        foreach(var offer in SpecialOffers) offer.SetPack();
    }

    public void RefreshSpecialOffers(UnibillPack pack) {
        foreach(var offer in SpecialOffers) {
            if(offer.myPack == pack) offer.gameObject.SetActive(false);
        }
    }
}
