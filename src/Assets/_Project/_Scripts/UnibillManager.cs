/*
 * Connects the in-app store with the rewarded-video offer. A purchase starts in BuyPack, which
 * remembers the pack so the store's completion event can grant it; in TestMode the pack is granted
 * at once. Each finished video grants 5 hard currency and counts toward a cooldown. The first
 * watch starts a three-hour window, and the third watch inside it locks both video buttons, in the
 * shop and on the short-on-funds screen, until the window ends. The cooldown state is mirrored in
 * PlayerPrefs so it survives restarts, and Init checks it again.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using NativeNotifications;

public class UnibillManager : MonoBehaviour {
    public static UnibillManager instance;
    private PurchasableItem[] items;
    public GameObject VideoRewardDisabled;
    public Button VideoRewardButton;
    public Text LockedTime;
    public GameObject ShortOnFundsVideoRewardDisabled;
    public Button ShortOnFundsVideoRewardButton;
    public Text ShortOnFundsLockedTime;

    private UnibillPack curPack;

    private bool shopOpen;
    private bool cooldownStarted;
    private int cooldownStartTime;
    private int cooldownStartDay;
    private int clicksPerHourCounter;

    public bool TestMode;

    void Awake()
    {
        // The store is initialised before its item list is cached.
        Unibiller.Initialise(null);

        items = Unibiller.AllPurchasableItems;
        Init();
    }

    void OnEnable()
    {
        Debug.Log("Unibill add Listener");
        // The purchase listener is attached only while the manager is enabled, so a disabled
        // manager receives no completion events.
        Unibiller.onPurchaseCompleteEvent += onPurchased;
    }

    void OnDisable()
    {
        Debug.Log("Unibill remove Listener");
        Unibiller.onPurchaseCompleteEvent -= onPurchased;
    }

    public void Init() {
        instance = this;
        cooldownStarted = Convert.ToBoolean(PlayerPrefs.GetInt("cooldownStarted", 0));
        cooldownStartTime = PlayerPrefs.GetInt("cooldownStartTime", 0);
        cooldownStartDay = PlayerPrefs.GetInt("cooldownStartDay",    0);
        clicksPerHourCounter = PlayerPrefs.GetInt("clicksPerHourCounter", 0);
        // On load, an expired window is cleared first. The buttons lock again only if the stored
        // window is still running and holds three or more watches.
        if(cooldownStarted) {
            CheckTime();
            if(clicksPerHourCounter >= 3) {
                LockButton();
            }
        }
    }

    void OnDestroy() {
        instance = null;
    }

    void FixedUpdate() {
        if(cooldownStarted) {
            // The countdown text is refreshed only while one of the two screens that show it is
            // visible.
            if(shopOpen || ConfirmPurchase.instance.NotEnoughCurrencyScreen.activeSelf) {
                CheckTime();
            }
        }
    }

    private void SetTime() {
        // The start is stored as seconds since midnight plus the day of the year; 10:00:00 gives
        // 36000.
        cooldownStartTime = (DateTime.Now.Hour * 3600) + (DateTime.Now.Minute * 60) + (DateTime.Now.Second);
        cooldownStartDay = DateTime.Now.DayOfYear;
        clicksPerHourCounter = 1;
        cooldownStarted = true;
        Dictionary<string, string> userInfo = new Dictionary<string, string>();
        NativeNotification.CreateNotification(123, null, null, "New opportunities have been added to your empire", "Do you accept this mission?", userInfo, false, new Color(0, 0, 0, 0), true, null, true, 3600 * 3);
        PlayerPrefs.SetInt("cooldownStarted", Convert.ToInt32(cooldownStarted));
        PlayerPrefs.SetInt("cooldownStartTime", cooldownStartTime);
        PlayerPrefs.SetInt("cooldownStartDay", cooldownStartDay);
        PlayerPrefs.SetInt("clicksPerHourCounter", clicksPerHourCounter);
    }

    private void CheckTime () {
        // Any change in the day of the year ends the cooldown at once, whatever the clock says.
        if (Mathf.Abs(DateTime.Now.DayOfYear - cooldownStartDay) > 0) {
            TimerCompleted();
            return;
        }
        
        var time = 3600 * 3;
        var curr = (DateTime.Now.Hour * 3600) + (DateTime.Now.Minute * 60) + (DateTime.Now.Second);
        // Example: a start of 36000, a window of 10800 and a current time of 40000 leave 6800
        // seconds, shown as "1:53:20".
        var left = cooldownStartTime + time - curr;

        if (cooldownStartTime + time <= curr) {
            TimerCompleted();
            return;
        }

        var endMessage = string.Format ("{0:0}:{1:00}:{2:00}", Mathf.Floor (left / 3600), Mathf.Floor ((left % 3600) / 60), Mathf.Floor ((left % 3600) % 60));

        LockedTime.text = endMessage;
        ShortOnFundsLockedTime.text = endMessage;
    }

    private void TimerCompleted() {
        // Reopens both video buttons and resets the count. The stored start time and day stay as
        // they are, because cooldownStarted decides whether they are used.
        cooldownStarted = false;
        VideoRewardDisabled.SetActive(false);
        VideoRewardButton.interactable = true;
        ShortOnFundsVideoRewardDisabled.SetActive(false);
        ShortOnFundsVideoRewardButton.interactable = true;
        clicksPerHourCounter = 0;
        PlayerPrefs.SetInt("cooldownStarted", Convert.ToInt32(cooldownStarted));
        PlayerPrefs.SetInt("clicksPerHourCounter", clicksPerHourCounter);
    }

    public void LockButton () {
        VideoRewardDisabled.SetActive(true);
        VideoRewardButton.interactable = false;
        ShortOnFundsVideoRewardDisabled.SetActive(true);
        ShortOnFundsVideoRewardButton.interactable = false;
    }

    public void OpenShop() {
        shopOpen = true;
        CheckTime();
    }

    public void CloseShop() {
        shopOpen = false;
    }

    public void BuyPack(UnibillPack pack) {
        curPack = pack;
        // In TestMode the store is skipped and the pack is granted immediately.
        if(!TestMode) {
            Unibiller.initiatePurchase(Unibiller.GetPurchasableItemById(pack.ID), String.Empty);
        } else {
            curPack.CompletePurchase();
        }
    }

    public void WatchVideoForGold() {
        VideoAdHandler.instance.ShowAdvertisement(OnVideoCompleted);
    }

    public void OnVideoCompleted() {
        Account.instance.HardCurrency += 5;
        Account.instance.Save();
        if(MenuManager.instance != null) {
            MenuManager.instance.topBar.UpdateTopBar();
        }
        // The first watch opens the window with a count of 1. The second raises it to 2, and the
        // third to 3, which locks the buttons.
        if(!cooldownStarted) {
            SetTime();
        } else {
            clicksPerHourCounter++;
            PlayerPrefs.SetInt("clicksPerHourCounter", clicksPerHourCounter);
            if(clicksPerHourCounter >= 3) {
                LockButton();
            }
        }
        AnalyticsManager.instance.CreateEvent("Video Reward", "Free Gold Shop");
    }

    void onPurchased(PurchaseEvent e) {
        // When BuyPack left no pack, the pack is looked up among the active UnibillPack objects by
        // the purchased item's ID.
        if(curPack == null)
            curPack = Array.Find(FindObjectsOfType(typeof(UnibillPack)) as UnibillPack[], pack => pack.ID == e.PurchasedItem.Id);
        if(MenuManager.instance != null)
            MenuManager.instance.RefreshSpecialOffers(curPack);
        curPack.CompletePurchase();
        // Cleared so that the next event does its own lookup unless BuyPack runs again.
        curPack = null;
        AchievementManager.instance.IncrementAchievement(AchievementManager.AchievementType.BuyIAP, 1);
    }

    

}
