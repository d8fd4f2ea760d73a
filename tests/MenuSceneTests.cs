using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.PlayerLoop;
using static Xunit.Assert;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scene through the stand-in player loop.
public class MenuSceneTests {
    /// <summary>
    /// xUnit creates a new instance for each test, so every test starts from a freshly loaded
    /// scene.
    /// </summary>
    public MenuSceneTests() => Load();

    /// <summary>
    /// beforeStart runs after Reset and before Build, so preferences it writes are already stored
    /// when the scripts start in the first Frame. Cooldown uses this to restore a video lock.
    /// </summary>
    static void Load(Action beforeStart = null) {
        Reset();
        beforeStart?.Invoke();
        Scene.Build();
        Frame();
    }

    static Account Account => Account.instance;
    static MenuManager menu => MenuManager.instance;
    static TopBar top => TopBar.instance;
    /// <summary>
    /// Searches only components on active objects. First throws when none has that name, so an
    /// inactive window can't be looked up this way.
    /// </summary>
    static T Find<T>(string name) where T : Object => Object.FindObjectsOfType(typeof(T)).Cast<T>().First(o => o.name == name);
    static string Shown(string name) => Find<Text>(name).text;
    static bool Active(Component c) => c.gameObject.activeSelf;

    /// <summary>
    /// Sends whatever the action writes to Console into a StringWriter and returns it, for the
    /// stubs that report by printing.
    /// </summary>
    static string Printed(Action action) {
        var output = new StringWriter();
        Console.SetOut(output);
        action();
        return output.ToString();
    }

    /// <summary>
    /// Adds one moved touch at x 600 and the given height. With frame false, the touch stays in
    /// Input for a handler the test calls directly.
    /// </summary>
    static void Touch(float y, float dx, float dy, bool frame = true) {
        Input.touches.Clear();
        Input.touches.Add(new Touch { position = new Vector2(600, y), deltaPosition = new Vector2(dx, dy), phase = TouchPhase.Moved });
        if(frame) Frame();
    }

    /// <summary>
    /// Raises the purchase-complete event as the store would, naming the item's pack id. With click
    /// false, the item is not chosen first.
    /// </summary>
    static void Buy(UnibillMenuItem item, bool click = true) {
        if(click) item.OnClick();
        Unibiller.onPurchaseCompleteEvent(new PurchaseEvent { PurchasedItem = new PurchasableItem { Id = item.myPack.ID } }); // the store's answer
    }

    [Fact]
    public void TopBarShowsTheAccount() {
        // The scene's 25000 and 1500 are expected with group separators, and PlayerLevel 2 is
        // shown as "Level 3".
        Equal(new[] { "25,000", "120", "1,500", "Level 3", "B License" },
            new[] { "Soft Currency", "Hard Currency", "Fuel", "Level", "License" }.Select(Shown));
        Equal((450f, 320f), (top.LevelFill.maxValue, top.LevelFill.value));
        // Switching the top bar off and on sends OnEnable again, which is expected to read the
        // muted flag set just before.
        Account.SoundMuted = 1;
        top.gameObject.SetActive(false);
        top.gameObject.SetActive(true);
        True(top.MuteMusic.isOn);
    }

    [Fact]
    public void BackLeavesEachScreenInTurn() {
        var ui = UIManager.instance;
        var empire = EmpireManager.instance.EmpireCanvas;
        empire.gameObject.SetActive(true);
        ui.OpenSpecific(ui.EmployeesWindow);
        // Escape is held for one Frame. It should leave the employees window showing the owned
        // employees list, with the back button visible.
        Input.keysDown.Add(KeyCode.Escape);
        Frame();
        True(EmployeeManager.instance.thatScrollrect.GetComponent<ScrollRect>().content == EmployeeManager.instance.myEmployeesContainer);
        True(Active(top.BackBtn));
        top.Back();
        True(ui.MainMenuWindow.enabled);
        ui.OpenSpecific(ui.WorldmapWindow);
        top.Back();
        True(ui.MainMenuWindow.enabled);
        top.Back();
        top.UpgradeLicense();
        top.Back();
        False(Active(empire) || Active(menu.licenseUpgrade));
        CustomizationHandler.instance.gameObject.SetActive(true);
        top.Back();
        // Back from customization returns to the garage, and with OwnedLevel 1 the middle level
        // label reads LEVEL 2.
        True(!Active(CustomizationHandler.instance) && Active(Garage.instance) && Shown("Upgrade Level 1 label") == "LEVEL 2");
        top.Back();
        True(!Active(Garage.instance) && Active(menu.AskForRating));
        menu.AskForRating.Close();
        top.OpenGarage();
        top.Back();
        MissionScreen.instance.Open();
        top.Back();
        False(Active(menu.AskForRating) || Active(MissionScreen.instance) || Active(menu.QuitConfirm));
        top.Back();
        // With nothing left open, Back asks to quit and hides the back button.
        True(Active(menu.QuitConfirm) && !Active(top.BackBtn));
    }

    [Fact]
    public void TutorialIgnoresEscapeAndAFadeBlocksBackAndBuying() {
        // The tutorial flag makes Escape do nothing, and a running fade blocks Back and both
        // empire purchases, so 25000 and 120 stay as they were.
        GameData.instance.IsTutorial = true;
        Input.keysDown.Add(KeyCode.Escape);
        Frame();
        FadeManager.instance.inTransition = true;
        top.Back();
        False(Active(menu.QuitConfirm));
        EmpireManager.instance.Buttons[0].buyEmployeeSlot();
        EmpireManager.instance.Buttons[1].BuyEmpireLvl();
        Equal((25000, 120), (Account.SoftCurrency, Account.HardCurrency));
    }

    [Fact]
    public void MuteIsKeptInTheAccount() {
        top.MutePressed(true);
        // Muting sets AudioListener.volume to 0 and stores 1 under SoundMuted. Unmuting restores
        // volume 1 and stores 0.
        Equal((0f, 1), (AudioListener.volume, PlayerPrefs.GetInt("SoundMuted")));
        top.MutePressed(false);
        Equal((1f, 0), (AudioListener.volume, PlayerPrefs.GetInt("SoundMuted")));
    }

    [Fact]
    public void TopBarButtonsOpenTheirScreens() {
        UnibillManager.instance.WatchVideoForGold();
        top.UpgradeLicense();
        top.OpenShop();
        top.OpenGarage();
        True(Active(menu.licenseUpgrade) && Active(menu.Shop) && Active(Garage.instance));
        // The video starts a three-hour lock. Allowing a few seconds to pass, its label reads
        // 3:00:00 or 2:59:5x.
        Matches("^(3:00:00|2:59:5\\d)$", Shown("Locked Time"));
    }

    [Fact]
    public void MoreGamesOpensTheStoreAndSendsAnEvent() {
        var printed = Printed(top.MoreGames);
        Contains("Open URL: market://search?q=pub:WelbeVel", printed);
        Contains("Analytics event: Social / More Games", printed);
    }

    [Fact]
    public void ShopItemsShowTheirPacks() {
        // The description's NEWLINE token is expected as a line break, with the spaces around it
        // kept.
        Equal(new[] { "4.99", "500", "500 gold \n for your empire" }, new[] { "price", "reward", "description" }.Select(t => Shown("gold_500 " + t)));
        var gold = Find<UnibillMenuItem>("gold_500");
        var noAds = Find<UnibillMenuItem>("remove_ads");
        var truck = Find<UnibillMenuItem>("christmas_truck");
        Same(gold.myPack.sprite, gold.Icon.sprite);
        False(gold.PromotionalContainer.activeSelf || Active(noAds.Reward));
        Equal((true, "Only this Christmas!", "-50%"), (truck.PromotionalContainer.activeSelf, truck.CallToActionText.text, truck.PromotionalText.text));
        // With owned flags set in PlayerPrefs, the non-consumable truck stays listed with its
        // Purchased marker on, while the owned remove_ads is hidden.
        PlayerPrefs.SetInt("remove_ads", 1);
        PlayerPrefs.SetInt("christmas_truck", 1);
        truck.Purchased = new GameObject("Purchased");
        truck.Purchased.SetActive(false);
        truck.SetPack();
        noAds.SetPack();
        True(Active(truck) && truck.Purchased.activeSelf && !Active(noAds));
    }

    [Fact]
    public void PacksGiveWhatTheySayOnlyOncePaid() {
        var items = new[] { "gold_500", "remove_ads", "christmas_truck", "santa_helper" }.Select(Find<UnibillMenuItem>).ToArray();
        // Clicking only starts a purchase, which the stub never pays, so nothing changes: 120
        // gold, ads on, no truckers and one truck owned.
        foreach(var item in items) item.OnClick();
        Equal((120, 0, 0, 1), (Account.HardCurrency, Account.NoAds, EmployeeManager.instance.OwnedTruckers.Count, Database.instance.OwnedTrucks.Count));

        Buy(items[0]);
        // 500 gold added to 120 gives 620, which the top bar shows.
        Equal((620, "620"), (Account.HardCurrency, Shown("Hard Currency")));
        Buy(items[1]);
        Equal((1, 1, false), (Account.NoAds, PlayerPrefs.GetInt("NoAds"), Active(items[1])));
        var popup = Find<ChristmasPopup>("Christmas Popup");
        Buy(items[2]);
        // The truck pack adds truck 5, opens the garage and shows the Christmas mission card. It
        // also hides both the popup and the truck pack.
        True(Database.instance.OwnedTrucks.Contains(5) && Active(Garage.instance) && Find<ChristmasMission>("Christmas Mission").OpenCard.activeSelf);
        False(Active(popup) || Active(items[2]));
        Buy(items[3]);
        var santa = EmployeeManager.instance.OwnedTruckers.Single().myData;
        // The Santa pack hires one trucker named Santa Claus, with face index 8, into a slot and
        // stores one employee slot.
        Equal(("Santa Claus", 8, SlotState.Hired, 1), (santa.humanName, santa.imgIndex, santa.mySlot.State, PlayerPrefs.GetInt("EmployeeSlots")));
        Run(0.1f);
        // Within 0.1 s the new trucker should have three jobs, each leaving his current location
        // for somewhere else.
        Equal(3, JobManager.instance.Jobs.Count(j => j.trucker == santa && j.from == santa.CurrentLocation && j.to != j.from));
        Equal(4, PlayerPrefs.GetInt("AchievementBuyIAP"));
        // The store's answer alone still pays: 620 + 500 = 1120.
        Buy(items[0], false); // pending: no pack chosen
        Equal(1120, Account.HardCurrency);
    }

    [Fact]
    public void VideosGiveGoldUntilTheThirdLocksBothButtons() {
        var shop = UnibillManager.instance;
        // The first video schedules notification 123 for 10800 s, three hours ahead, and adds 5 to
        // 120 for 125.
        Contains("Notification 123 in 10800 s", Printed(shop.WatchVideoForGold));
        Equal((125, "125", 1), (PlayerPrefs.GetInt("HardCurrency"), Shown("Hard Currency"), PlayerPrefs.GetInt("cooldownStarted")));
        shop.WatchVideoForGold();
        True(shop.VideoRewardButton.interactable);
        shop.WatchVideoForGold();
        False(shop.VideoRewardButton.interactable || shop.ShortOnFundsVideoRewardButton.interactable);
        True(shop.VideoRewardDisabled.activeSelf && shop.ShortOnFundsVideoRewardDisabled.activeSelf);
    }

    [Fact]
    public void FailedVideoOpensTheErrorAndGivesNothing() {
        var gameId = vg_interstitial.unityAdsid;
        // With the ad id blanked and no initialisation, the stub reports Failed. The id is put
        // back afterwards because Reset does not restore it.
        Advertisement.isInitialized = false;
        vg_interstitial.unityAdsid = "";
        UnibillManager.instance.WatchVideoForGold();
        vg_interstitial.unityAdsid = gameId;
        True(Active(menu.VideoError));
        Equal((120, 0), (Account.HardCurrency, PlayerPrefs.GetInt("cooldownStarted")));
    }

    /// <summary>
    /// Stores a video lock as if it had started secondsAgo seconds earlier today, moved by
    /// dayOffset days, with three clicks already used.
    /// </summary>
    static void Cooldown(int secondsAgo, int dayOffset = 0) {
        var now = DateTime.Now;
        PlayerPrefs.SetInt("cooldownStarted", 1);
        PlayerPrefs.SetInt("cooldownStartTime", (int)now.TimeOfDay.TotalSeconds - secondsAgo);
        PlayerPrefs.SetInt("cooldownStartDay", now.DayOfYear + dayOffset);
        PlayerPrefs.SetInt("clicksPerHourCounter", 3);
    }

    [Fact]
    public void RestoredCooldownCountsDownWhileShownAndEndsOnTimeOrANewDay() {
        // Restored 60 s into the three-hour lock, the buttons load disabled, with 2:58 or 2:59
        // left.
        Load(() => Cooldown(60));
        var shop = UnibillManager.instance;
        False(shop.VideoRewardButton.interactable || shop.ShortOnFundsVideoRewardButton.interactable);
        Matches("^2:5[89]:\\d\\d$", shop.ShortOnFundsLockedTime.text);
        // The shop's label is not refreshed while both screens are hidden. Once the
        // not-enough-currency screen shows, a Frame writes the same time into both labels.
        shop.LockedTime.text = "";
        Frame();
        Equal("", shop.LockedTime.text);
        ConfirmPurchase.instance.NotEnoughCurrencyScreen.SetActive(true);
        Frame();
        Equal(shop.ShortOnFundsLockedTime.text, shop.LockedTime.text);
        // A lock older than three hours, or one dated the day before, is cleared on load: the
        // buttons are enabled again and both counters go back to 0.
        foreach(var restore in new Action[] { () => Cooldown(3 * 3600 + 60), () => Cooldown(60, -1) }) {
            Load(restore);
            True(UnibillManager.instance.VideoRewardButton.interactable && UnibillManager.instance.ShortOnFundsVideoRewardButton.interactable);
            Equal((0, 0), (PlayerPrefs.GetInt("cooldownStarted"), PlayerPrefs.GetInt("clicksPerHourCounter")));
        }
    }

    [Fact]
    public void EmpireButtonsUnlockAndAreBoughtWithEnoughMoney() {
        var slot = EmpireManager.instance.Buttons[0];
        var stage = EmpireManager.instance.Buttons[1];
        True(!slot.LOCK.activeSelf && stage.LOCK.activeSelf);
        // 10 hard currency is short of the stage's 50, so the not-enough screen opens and nothing
        // is spent.
        Account.HardCurrency = 10;
        stage.BuyEmpireLvl();
        True(ConfirmPurchase.instance.NotEnoughCurrencyScreen.activeSelf && Active(stage));
        Equal((10, 0), (Account.HardCurrency, Account.EmpireStage));
        slot.buyEmployeeSlot();
        // 25000 - 5000 = 20000, and the bought slot adds one trucker.
        Equal((20000, "20,000", 1), (Account.SoftCurrency, Shown("Soft Currency"), EmployeeManager.instance.OwnedTruckers.Count));
        Equal((1, 1), (PlayerPrefs.GetInt("EmpireButton0"), PlayerPrefs.GetInt("EmpireButton1")));
        False(Active(slot) || Active(stage)); // and the recheck keeps both gone
    }

    [Fact]
    public void UpgradeLevelButtonsShowTheValidLevel() {
        CustomizationHandler.instance.ValidateSetup();
        Equal(new[] { "LEVEL 1", "LEVEL 2", "LEVEL 3" }, CustomizationHandler.instance.LevelButtons.Select(b => b.Level.text));
        Equal(new[] { false, true, false }, CustomizationHandler.instance.LevelButtons.Select(b => b.Selection.activeSelf));
    }

    [Fact]
    public void SideWindowFollowsTheDragSnapsAndSlides() {
        var side = Find<SideWindow>("Side Window");
        // From -300, a -100 drag stays clamped at -300 and snaps closed. From there, a 400 drag
        // clamps at 0 and snaps open.
        foreach(var (dx, end) in new[] { (-100f, -300f), (400f, 0f) }) {
            side.startDrag();
            var start = side.myParent.anchoredPosition.x;
            Touch(300, dx, 0, false);
            side.Dragging();
            Equal(Math.Clamp(start + dx, -300, 0), side.myParent.anchoredPosition.x);
            side.endDrag();
            Equal(end, side.myParent.anchoredPosition.x);
        }
        // A click starts a slide. One Frame leaves the panel between the ends, and 0.3 s more
        // finishes it, with the hint at 0 degrees when open and 180 when closed.
        foreach(var (opened, end) in new[] { (false, -300f), (true, 0f) }) {
            side.WindowClick();
            Frame();
            InRange(side.myParent.anchoredPosition.x, -299, -1);
            Run(0.3f);
            Equal((end, opened, opened ? 0f : 180f), (side.myParent.anchoredPosition.x, side.isOpened, side.hint.eulerAngles.z));
        }
    }

    [Fact]
    public void StandardWindowRaisesOpenAndCloseOnce() {
        int opened = 0, closed = 0;
        var window = menu.QuitConfirm;
        window.onOpen.AddListener(() => opened++);
        window.onClose.AddListener(() => closed++);
        window.Open();
        window.Open();
        Equal((true, 1), (Active(window), opened));
        window.Close();
        window.Close();
        Equal((false, 1), (Active(window), closed));
    }

    [Fact]
    public void MenuCameraTurnsWithASwipeInTheBandWithinItsPitchLimits() {
        var camera = Find<Transform>("Main Camera");
        // Swipes at heights 100 and 700 fall outside the band. Only the one at 400, with dy 3,
        // moves the pitch from 45 to 42.
        Touch(100, 10, -4);
        Touch(700, 10, -4);
        Touch(400, 10, 3);
        Input.touches.Clear();
        Frame();
        var yaw = camera.eulerAngles.y;
        Frame();
        Equal(42, camera.eulerAngles.x);
        var turn = camera.eulerAngles.y - yaw;
        True(turn > 0 && turn < yaw); // still turning, more slowly
        // Twenty swipes of -4 would push the pitch far past 88, and thirty of +4 far below 20, so
        // both stop at the limits.
        for(int i = 0; i < 20; i++) Touch(400, 0, -4);
        Equal(88, camera.eulerAngles.x);
        for(int i = 0; i < 30; i++) Touch(400, 0, 4);
        Equal(20, camera.eulerAngles.x);
    }

    [Fact]
    public void TruckCameraOrbitsWithADragAndTurnsBackOnlyWhileItMayOrbit() {
        var orbit = Find<IngameOrbit>("Steering Overlay");
        // Power 0.5 halves the drag: 20 turns the yaw to 10, then -40 takes it to -10, which wraps
        // to 350.
        orbit.OnDrag(new PointerEventData { delta = new Vector2(20, 0) });
        Frame();
        Equal((10f, 10f), (orbit.target.yawAngle, orbit.target.transform.eulerAngles.y));
        orbit.OnDrag(new PointerEventData { delta = new Vector2(-40, 0) });
        Equal(350, orbit.target.yawAngle);
        orbit.OnEndDrag(null);
        // The yaw holds for 1.5 s after the drag ends and is back at 0 once more than 2 s have
        // passed.
        Run(1.5f);
        Equal(350, orbit.target.yawAngle);
        Run(0.6f);
        Equal(0, orbit.target.yawAngle);
        orbit.target.MayOrbit = false;
        orbit.OnDrag(new PointerEventData { delta = new Vector2(20, 0) });
        Equal(0, orbit.target.yawAngle);
    }

    [Fact]
    public void MinimapUsesGpsMaterialsOnlyForTheGpsCamera() {
        var minimap = Find<Renderer>("Minimap");
        // Rendering through Camera GPS swaps in the GPS materials, and the main camera puts back
        // the minimap's own.
        Find<Camera>("Camera GPS").Render();
        Equal(new[] { GameManager.instance.gpsRoadsMaterial, GameManager.instance.gpsGrassMaterial }, minimap.sharedMaterials);
        Find<Camera>("Main Camera").Render();
        Equal(new[] { "roads", "grass" }, minimap.sharedMaterials.Select(m => m.name));
    }
}
