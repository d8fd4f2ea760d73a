/*
 * Builds the menu scene as plain objects before any script runs: each part gets its own
 * GameObject, its fields are filled in, and related components are wired through direct references
 * and event listeners. Add, Hidden, Pack and Unlock are the shared builders, and Build calls them
 * for the account, managers, top bar, windows, shop packs, empire buttons, side window, cameras
 * and minimap. Nothing here sends Awake, OnEnable or Start, since the first PlayerLoop.Frame does
 * that, so every value set here is in place when the scripts start. The names matter, because the
 * tests look objects and labels up by name.
 */
using UnityEngine;
using UnityEngine.UI;

// The menu scene, built in code as the Unity editor's scene file would lay it out and wire it.
public static class Scene {
    static T Add<T>(string name, bool active = true) where T : Component, new() {
        var component = new GameObject(name).AddComponent<T>();
        component.gameObject.SetActive(active);
        return component;
    }

    /// <summary>
    /// A bare, inactive GameObject with no components, used as a marker that scripts switch on and
    /// tests read through activeSelf.
    /// </summary>
    static GameObject Hidden(string name) {
        var node = new GameObject(name);
        node.SetActive(false);
        return node;
    }

    /// <summary>
    /// The pack and its menu item share one GameObject named by the id, and each label gets its own
    /// object named "id part", such as "gold_500 price", which is how the tests find them.
    /// </summary>
    static UnibillPack Pack(string id, float price, int reward, string description) {
        var pack = Add<UnibillPack>(id);
        pack.ID = id;
        pack.Price = price;
        pack.Reward = reward;
        pack.DescriptionText = description;
        pack.sprite = new Sprite { name = id + " icon" };
        var item = pack.gameObject.AddComponent<UnibillMenuItem>();
        item.myPack = pack;
        Text Label(string part) => Add<Text>(id + " " + part);
        item.Price = Label("price");
        item.Reward = Label("reward");
        item.Icon = Add<Image>(id + " icon");
        item.PromotionalContainer = new GameObject(id + " promotion");
        item.PromotionalText = Label("promotional text");
        item.CallToActionText = Label("call to action");
        item.Description = Label("description");
        return pack;
    }

    static UnlockButton Unlock(string name, int price, bool softBuy) {
        var button = Add<UnlockButton>(name);
        button.price = price;
        button.softBuy = softBuy;
        button.LOCK = new GameObject(name + " lock");
        // Raising onUnlock hides the lock. After loading, the tests expect the slot button's lock
        // hidden and the stage button's still shown.
        button.onUnlock.AddListener(() => button.LOCK.SetActive(false));
        return button;
    }

    public static void Build() {
        // Set before any script starts, so the top bar has these numbers on its first frame.
        var account = Add<Account>("Account");
        account.SoftCurrency = 25000;
        account.HardCurrency = 120;
        account.Fuel = 1500;
        account.PlayerLevel = 2;
        account.Experience = 320;
        account.License = "B";
        Add<Constants>("Constants");
        Add<GameData>("GameData");
        Add<FadeManager>("FadeManager");
        Add<AnalyticsManager>("AnalyticsManager");
        Add<AchievementManager>("AchievementManager");
        Add<VideoAdHandler>("VideoAdHandler");
        Add<Database>("Database");
        Add<JobManager>("JobManager");
        Add<CityDatabase>("CityDatabase");
        // The chained assignment stores the nine-face array on the database and also keeps it in
        // faces. Indexes run from 0 to 8, and the hired Santa is expected to use face 8.
        var faces = Add<TruckerDatabase>("TruckerDatabase").maleTruckerFaces = new Sprite[9];
        for(int i = 0; i < 9; i++) faces[i] = new Sprite { name = "trucker face " + i };

        var topBar = Add<TopBar>("TopBar");
        topBar.SoftCurrency = Add<Text>("Soft Currency");
        topBar.HardCurrency = Add<Text>("Hard Currency");
        topBar.Fuel = Add<Text>("Fuel");
        topBar.License = Add<Text>("License");
        topBar.Level = Add<Text>("Level");
        topBar.LevelFill = Add<Slider>("Level Fill");
        topBar.MuteMusic = Add<Toggle>("Mute Music");
        topBar.BackBtn = Add<Button>("Back Button", false);

        var menu = Add<MenuManager>("MenuManager");
        menu.topBar = topBar;
        menu.licenseUpgrade = Add<LicenseUpgrade>("License Upgrade", false);
        menu.Shop = Add<StandardWindow>("Shop", false);
        menu.QuitConfirm = Add<StandardWindow>("Quit Confirm", false);
        menu.VideoError = Add<StandardWindow>("Video Error", false);
        menu.AskForRating = Add<StandardWindow>("Ask For Rating", false);
        Add<MissionScreen>("Mission Screen", false);
        Add<Garage>("Garage", false);
        var customization = Add<CustomizationHandler>("Customization", false);
        // With OwnedLevel 1, the tests expect the three buttons to read LEVEL 1 to LEVEL 3 and
        // only the middle selection marker to be shown.
        customization.OwnedLevel = 1;
        customization.LevelButtons = new UpgradeSelectButton[3];
        for(int i = 0; i < 3; i++) {
            var level = Add<UpgradeSelectButton>("Upgrade Level " + i);
            level.Level = Add<Text>("Upgrade Level " + i + " label");
            level.Selection = Hidden("Upgrade Level " + i + " selection");
            customization.LevelButtons[i] = level;
        }

        var shop = Add<UnibillManager>("UnibillManager");
        shop.VideoRewardDisabled = Hidden("Video Reward Disabled");
        shop.VideoRewardButton = Add<Button>("Video Reward Button");
        shop.LockedTime = Add<Text>("Locked Time");
        shop.ShortOnFundsVideoRewardDisabled = Hidden("Short On Funds Video Reward Disabled");
        shop.ShortOnFundsVideoRewardButton = Add<Button>("Short On Funds Video Reward Button");
        shop.ShortOnFundsLockedTime = Add<Text>("Short On Funds Locked Time");
        menu.Shop.onClose.AddListener(shop.CloseShop);
        Add<ConfirmPurchase>("ConfirmPurchase").NotEnoughCurrencyScreen = Hidden("Not Enough Currency");
        // The NEWLINE token is expected to show as a line break on the description label.
        Pack("gold_500", 4.99f, 500, "500 gold NEWLINE for your empire");
        var noAds = Pack("remove_ads", 2.99f, 0, "No more ads");
        noAds.NonConsumable = noAds.RemovesAds = true;
        var truck = Pack("christmas_truck", 9.99f, 0, "The Christmas truck");
        // Truck 5 is the same id the Christmas mission gets below, and buying this pack is
        // expected to add truck 5 to the owned trucks.
        truck.UnlockThisTruck = 5;
        truck.NonConsumable = true;
        truck.CallToActionText = "Only this Christmas!";
        truck.PromotionalText = "-50%";
        var santa = Pack("santa_helper", 1.99f, 0, "Hire Santa Claus");
        santa.GetASantaHelper = true;
        menu.SpecialOffers = new[] { truck.gameObject.GetComponent<UnibillMenuItem>() };
        var mission = Add<ChristmasMission>("Christmas Mission");
        mission.Truck = 5;
        mission.OpenCard = Hidden("Christmas Mission Card");
        Add<ChristmasPopup>("Christmas Popup");

        var empire = Add<EmpireManager>("EmpireManager");
        empire.EmpireCanvas = Add<Canvas>("Empire Canvas", false);
        var ui = Add<UIManager>("UIManager");
        ui.EmployeesWindow = Add<Canvas>("Employees Window");
        ui.WorldmapWindow = Add<Canvas>("Worldmap Window");
        ui.MainMenuWindow = Add<Canvas>("Main Menu Window");
        ui.OpenSpecific(ui.MainMenuWindow);
        var employees = Add<EmployeeManager>("EmployeeManager");
        employees.thatScrollrect = Add<ScrollRect>("Employees Scroll View").gameObject;
        employees.myEmployeesContainer = Add<RectTransform>("My Employees");
        employees.thatScrollrect.GetComponent<ScrollRect>().content = Add<RectTransform>("Hire Employees");
        // The slot button costs 5000 soft currency. The stage button, with softBuy off, costs 50
        // of the other currency. Each names the other as its counterpart, and Buttons keeps the
        // order slot then stage, which the tests index by.
        var slot = Unlock("Employee Slot Button", 5000, true);
        slot.UnlockLevel = 2;
        slot.callbackEvent.AddListener(employees.AddEployeeSlots);
        var stage = Unlock("Empire Level Button", 50, false);
        stage.UnlockEmpireStage = 1;
        stage.callbackEvent.AddListener(() => account.EmpireStage++);
        slot.counterpart = stage;
        stage.counterpart = slot;
        empire.Buttons = new[] { slot, stage };

        var side = Add<SideWindow>("Side Window");
        side.myParent = Add<RectTransform>("Side Window Panel");
        // The panel starts at -300, which is also min, so the side window begins closed. The test
        // expects a full slide over the 300 units to finish within 0.3 s of frames.
        side.myParent.anchoredPosition = new Vector2(-300, 0);
        side.hint = Add<RectTransform>("Side Window Hint");
        side.min = -300;
        side.moveSpeed = 1500;

        var menuCamera = Add<Camera>("Main Camera");
        menuCamera.transform.eulerAngles = new Vector3(45, 0, 0);
        menuCamera.gameObject.AddComponent<TouchCameraOrbit>();
        var truckCamera = Add<TruckControls.CarCameras>("Truck Camera");
        var orbit = Add<IngameOrbit>("Steering Overlay");
        orbit.target = truckCamera;
        // With power 0.5, a 20-unit drag turns the truck camera by 10 degrees. With timeTillReset
        // 2, the yaw goes back to 0 about two seconds after a drag ends.
        orbit.power = 0.5f;
        orbit.timeTillReset = 2;

        var game = Add<GameManager>("GameManager");
        // The minimap is expected to show these GPS materials while "Camera GPS" renders, and its
        // own roads and grass materials for any other camera.
        game.gpsRoadsMaterial = new Material { name = "GPS roads" };
        game.gpsGrassMaterial = new Material { name = "GPS grass" };
        var minimap = Add<Renderer>("Minimap");
        minimap.sharedMaterials = new[] { new Material { name = "roads" }, new Material { name = "grass" } };
        minimap.gameObject.AddComponent<MinimapColor>().myRenderer = minimap;
        Add<Camera>("Camera GPS");
    }
}
