/*
 * Charges a price in soft or hard currency, saves the account, refreshes the top bar and then runs
 * the callback.
 */
using UnityEngine;
using System;

public class ConfirmPurchase : MonoBehaviour {
    public static ConfirmPurchase instance;
    public GameObject NotEnoughCurrencyScreen;

    void Awake() {
        instance = this;
    }

    public void HandlePayment(int price, bool softBuy, Action callback) {
        var account = Account.instance;
        // A balance equal to the price passes, so 100 soft at price 100 leaves 0; a shortfall
        // shows NotEnoughCurrencyScreen, and the callback never runs.
        if((softBuy ? account.SoftCurrency : account.HardCurrency) < price) {
            NotEnoughCurrencyScreen.SetActive(true);
            return;
        }
        if(softBuy) {
            account.SoftCurrency -= price;
        } else {
            account.HardCurrency -= price;
        }
        account.Save();
        MenuManager.instance.topBar.UpdateTopBar();
        callback();
    }
}
