/*
 * A one-time purchase or level-gated button in the empire screens. unlock fires onUnlock once the
 * player's level or empire stage is high enough. The buy methods charge through ConfirmPurchase,
 * whose callback runs callbackEvent and retires this button and its counterpart.
 */
using UnityEngine;
using UnityEngine.Events;

public class UnlockButton : MonoBehaviour {
    public int price;
    public bool softBuy;
    public bool isGone;
    public int UnlockLevel = 9999;
    public int UnlockEmpireStage = 99;
    public UnlockButton counterpart;
    public GameObject LOCK;
    public UnityEvent onUnlock;
    public UnityEvent callbackEvent;

    public void unlock() {

        if(isGone) SetUsed();

        // PlayerLevel is zero-based, so an UnlockLevel of 5 passes at PlayerLevel 4, which is
        // shown as "Level 5".
        if(Account.instance.PlayerLevel >= UnlockLevel - 1 || Account.instance.EmpireStage >= UnlockEmpireStage) {
            onUnlock.Invoke();
        }
    }

    public void SetUsed() {
        gameObject.SetActive(false);
        isGone = true;
        if(LOCK) {
            LOCK.SetActive(false);
        }
    }

    public void BuyEmpireLvl() {
        if(FadeManager.instance.inTransition) return;
        ConfirmPurchase.instance.HandlePayment(price, softBuy, MyCallBack);
    }

    public void buyEmployeeSlot() {
        if(FadeManager.instance.inTransition) return;
        ConfirmPurchase.instance.HandlePayment(price, softBuy, MyCallBack);
    }
    /// <summary>
    /// Passed to ConfirmPurchase. It hides both buttons, re-evaluates the empire buttons and saves.
    /// </summary>
    private void MyCallBack() {
        callbackEvent.Invoke();
        SetUsed();
        if(counterpart) counterpart.SetUsed();   
        EmpireManager.instance.UnlockButtons();
        EmpireManager.instance.Save();
    }

}
