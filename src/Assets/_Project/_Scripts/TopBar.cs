/*
 * Keeps the menu top bar in sync with the player's account and handles the Escape (back) key.
 * UpdateTopBar reads currencies, level, experience, license and mute state from Account and
 * formats them through MenuManager, so both singletons must exist before it runs; OnEnable checks
 * for them, while Start does not. Back walks a fixed priority chain of open screens, closes only
 * the first one it finds, and then asks MenuManager to re-check the current screen. The remaining
 * methods pass button presses on to other managers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using NativeNotifications;

public class TopBar : MonoBehaviour {
    public static TopBar instance;
    public Button EmpireBtn;
    public Button TruckgameBtn;
    public Button BackBtn;


    public Text SoftCurrency;
    public Text HardCurrency;
    public Text Fuel;
    public Text License;
    public Text Level;

    public Slider LevelFill;
    public Toggle MuteMusic;

    /// <summary>
    /// Claims the static instance only when none is set, so a second top bar leaves the first one
    /// registered.
    /// </summary>
    public void Init() {
        if(instance != null) return;
        instance = this;
    }

    void OnEnable() {
        if(Account.instance != null && MenuManager.instance != null) UpdateTopBar();
    }

    void Start() {
        UpdateTopBar();
    }

    public void ShowBackButton(bool state) {

        BackBtn.gameObject.SetActive(state);
    }

    void Update() {
        if(Input.GetKeyDown(KeyCode.Escape) && !GameData.instance.IsTutorial) {
            Back();
        }
       
    }

    public void UpdateTopBar() {
        SoftCurrency.text = MenuManager.instance.ConvertToMoney(Account.instance.SoftCurrency);
        HardCurrency.text = MenuManager.instance.ConvertToMoney(Account.instance.HardCurrency);
        Fuel.text = MenuManager.instance.ConvertToMoney(Account.instance.Fuel);
        // PlayerLevel is zero-based: PlayerLevel 0 shows "Level 1", and the bar's maximum is
        // ExperienceRequired[0], the entry for the current index.
        Level.text = "Level " + (Account.instance.PlayerLevel + 1);
        LevelFill.maxValue = Constants.instance.ExperienceRequired[Account.instance.PlayerLevel];
        LevelFill.value = Account.instance.Experience;
        License.text = Account.instance.License + " License";
        // The toggle shows on only when SoundMuted is exactly 1.
        MuteMusic.isOn = Account.instance.SoundMuted == 1;
    }

    public void MutePressed(bool state) {
        MenuManager.instance.DisableSounds(state);
    }

    public void BackToGame() {

    }

    public void Back() {
        // During a fade the whole method is skipped, including the final CheckCurrentScreen call.
        if(FadeManager.instance.inTransition) return;

        // The empire canvas takes priority. In the employees window, back first returns from any
        // other list to the owned-employees list, and only from that list goes to the main menu.
        // The world map also goes to the main menu, and the main menu closes the canvas. If none
        // of these three windows is enabled, nothing closes.
        if(EmpireManager.instance.EmpireCanvas.gameObject.activeSelf) {
            if(UIManager.instance.EmployeesWindow.enabled) {
                var list = EmployeeManager.instance;
                if(list.thatScrollrect.GetComponent<ScrollRect>().content == list.myEmployeesContainer) {
                    UIManager.instance.OpenSpecific(UIManager.instance.MainMenuWindow);
                } else {
                    EmployeeManager.instance.toMyEmployees();
                }

            } else if(UIManager.instance.WorldmapWindow.enabled) {
                UIManager.instance.OpenSpecific(UIManager.instance.MainMenuWindow);
            } else if(UIManager.instance.MainMenuWindow.enabled) {
                EmpireManager.instance.EmpireCanvas.gameObject.SetActive(false);
            }
        } else if(MenuManager.instance.licenseUpgrade.gameObject.activeSelf) {
            MenuManager.instance.licenseUpgrade.CloseLicenseUpgrade();
        } else if(CustomizationHandler.instance != null && CustomizationHandler.instance.gameObject.activeSelf) {
            // Leaving customization validates the setup before hiding it and reopening the garage.
            CustomizationHandler.instance.ValidateSetup();
            CustomizationHandler.instance.gameObject.SetActive(false);
            Garage.instance.gameObject.SetActive(true);
        } else if(Garage.instance.gameObject.activeSelf) {
            Garage.instance.CloseGarage();
            MenuManager.instance.CheckAskForRating();
        } else if (MissionScreen.instance.gameObject.activeSelf) {
            MissionScreen.instance.GoBack();  
        }
        else {
            // With no closable screen open, back offers to quit.
            MenuManager.instance.OpenQuitConfirm();
        }
        MenuManager.instance.CheckCurrentScreen();
    }
    public void UpgradeLicense() {
        MenuManager.instance.OpenUpgradeLicense();
    }

    public void MoreGames() {
        // If opening the store app URI throws, the web store page is opened instead. The analytics
        // event is recorded either way.
        try {
            Application.OpenURL("market://search?q=pub:WelbeVel");
        }
        catch {
            Application.OpenURL("https://play.google.com/store/apps/developer?id=WelbeVel");
        }
        AnalyticsManager.instance.CreateEvent("Social", "More Games");
    }

    public void OpenShop() {
        MenuManager.instance.OpenShop();
    }

    public void OpenGarage() {
        Garage.instance.OpenGarage();
    }
}
