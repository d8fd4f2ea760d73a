/*
 * Fills a shop entry's optional UI from its UnibillPack each time the entry is enabled and after
 * every completed purchase; any element left unassigned is skipped. A bought non-consumable either
 * shows a purchased marker or hides the whole entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnibillMenuItem : MonoBehaviour {

    public UnibillPack myPack;
    public Text Price;
    public Text Reward;
    public Image Icon;
    public GameObject PromotionalContainer;
    public Text PromotionalText;
    public Text CallToActionText;
    public Text Description;
    public GameObject Purchased;

    void OnEnable() {
        SetPack();
    }

    public void SetPack() {
        if(Price != null) {
            Price.text = myPack.Price.ToString();
        }


        if(Reward != null) {
            Reward.text = MenuManager.instance.ConvertToMoney(myPack.Reward);
        }

        if(Reward != null) {
            // Packs with no reward hide the reward text.
            Reward.gameObject.SetActive(myPack.Reward != 0);
        }

        if(Icon != null) {

            Icon.sprite = myPack.sprite;
        }

        // An empty call-to-action hides the promotional container. When there is no container, the
        // call-to-action text is set instead.
        if(myPack.CallToActionText == string.Empty && PromotionalContainer != null) {
            PromotionalContainer.SetActive(false);
        } else if(CallToActionText != null) {
            CallToActionText.text = myPack.CallToActionText;
        }

        if(PromotionalText != null) {
            PromotionalText.text = myPack.PromotionalText;
        }

        if(Description != null) {
            // The literal token NEWLINE in the description becomes a line break.
            Description.text = myPack.DescriptionText.Replace("NEWLINE", "\n");
        }

        if(myPack.NonConsumable) {
            // Reads the flag that CompletePurchase stores under the pack ID.
            bool purchased = PlayerPrefs.GetInt(myPack.ID, 0) == 1;
            if(Purchased != null) {
                Purchased.SetActive(purchased);
            } else {
                gameObject.SetActive(!purchased);
            }
        }
    }

    public void OnClick() {        
        myPack.InitiatePurchase();
    }
}
