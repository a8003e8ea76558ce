// Stand-in for the billing store plugin (the app store's in-app purchases). Plain replacement: it
// answers a purchase on the listener's GameObject, as the plugin does, with "purchaseFailed" and the
// store's reason, or with "purchaseSucceeded" and the SKU once a test has set paid.
using UnityEngine;

public static class Billing
{
    public static bool paid;

    public static void Purchase(GameObject listener, string sku)
    {
        if (paid)
        {
            listener.SendMessage("purchaseSucceeded", sku);
        }
        else
        {
            listener.SendMessage("purchaseFailed", "Payment declined: no billing store on this device");
        }
    }
}
