/*
 * Describes one purchasable pack and applies its rewards. InitiatePurchase hands the pack to
 * UnibillManager, which calls CompletePurchase once the store or test mode confirms the purchase.
 * CompletePurchase grants ad removal, hard currency, a truck or an extra hired employee, as
 * configured. It then saves the account, the database and PlayerPrefs, and refreshes every shop
 * entry so bought items update.
 */
using UnityEngine;

public class UnibillPack : MonoBehaviour {
    public string ID;
    public float Price;
    public int Reward = 0;
    /// <summary>
    /// -1 means the pack unlocks no truck.
    /// </summary>
    public int UnlockThisTruck = -1;
    public bool NonConsumable;

    public bool RemovesAds;
    public bool GetASantaHelper;

    public string CallToActionText;
    public string PromotionalText;
    public string DescriptionText;
    public int Bought;
    public Sprite sprite;

    public void InitiatePurchase() {
        UnibillManager.instance.BuyPack(this);
    }

    public void CompletePurchase() {
        if(RemovesAds) {
            Account.instance.NoAds = 1;
        }
        Account.instance.HardCurrency += Reward;
        // Set for every pack, but UnibillMenuItem reads it only for non-consumables.
        PlayerPrefs.SetInt(ID, 1);
        if(UnlockThisTruck != -1) {
            Garage.instance.SetTruckTo(UnlockThisTruck);
            Garage.instance.UnlockTruck();
            MenuManager.instance.SetSpecialOffers();
            Garage.instance.OpenGarage();
            var christmasMission = FindObjectOfType(typeof(ChristmasMission)) as ChristmasMission;
            if(christmasMission != null) {
                christmasMission.SetCard();
            }
            var popup = FindObjectOfType(typeof(ChristmasPopup)) as ChristmasPopup;
            if(popup != null) {
                popup.Close();
            }

        }
        if(GetASantaHelper) {
            GetSantasHelp();
        }
        // The top bar is refreshed only if the menu holds one.
        if(MenuManager.instance.topBar != null) {
            MenuManager.instance.topBar.UpdateTopBar();
        }
        Account.instance.Save();
        Database.instance.Save();
        PlayerPrefs.Save();

        UnibillMenuItem[] Packs = FindObjectsOfType(typeof(UnibillMenuItem)) as UnibillMenuItem[];
        foreach(UnibillMenuItem item in Packs) {
            item.SetPack();
        }
    }

    private void GetSantasHelp() {
        var empManager = EmployeeManager.instance;
        empManager.AddEployeeSlots();
        // Relies on AddEployeeSlots leaving the new slot last in OwnedTruckers.
        var slot = empManager.OwnedTruckers[empManager.OwnedTruckers.Count - 1];
        Debug.Log(slot);
        slot.myData = new TruckerData();
        slot.myData.mySlot = slot;
        // randomize runs first, so the fixed face, name, job state and starting city set next
        // overwrite its values.
        slot.myData.randomize();
        slot.myData.imgIndex = 8;
        slot.myData.truckerImage = TruckerDatabase.instance.maleTruckerFaces[8];
        slot.myData.humanName = "Santa Claus";
        slot.myData.hasPenis = true;
        slot.myData.onJob = -1;
        slot.myData.CurrentLocation = CityDatabase.instance.cityDataList[0];
        slot.SetState(SlotState.Hired);
        // The job coroutine runs on JobManager rather than on this pack.
        JobManager.instance.StartCoroutine(JobManager.instance.GiveThreeJobs(slot.myData));
        EmployeeManager.instance.Save();
        slot.SetData(slot.myData);
    }


}
