// Stand-in for Unibill billing: nothing is ever paid; only a test's own call raises onPurchaseCompleteEvent.
using System;

public class PurchasableItem {
    public string Id;
}

public class PurchaseEvent {
    public PurchasableItem PurchasedItem;
}

public static class Unibiller {
    public static Action<PurchaseEvent> onPurchaseCompleteEvent;
    public static readonly PurchasableItem[] AllPurchasableItems = new PurchasableItem[0];

    public static void Initialise(object inventory) { }

    public static PurchasableItem GetPurchasableItemById(string id) => new PurchasableItem { Id = id };

    public static void initiatePurchase(PurchasableItem item, string developerPayload) => Console.WriteLine(item.Id + " not paid");
}
