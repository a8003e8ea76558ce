/*
 * Store entry: Init keeps the SKU, name, price, count and rate and shows price and count; Purchase
 * fires a "purchase" event with the SKU and an "analyticsReqPurchase" event with SKU and price.
 */
using UnityEngine;
using UnityEngine.UI;
public class ProductUILabel : MonoBehaviour {
    public string sku;
    public string _name;
    public float price;
    public int count;
    public float rate;
    [SerializeField]
    private Text priceText;
    [SerializeField]
    private Text numText;
    public void Init(string sku, string _name, float price, int count, float rate) {
        this.sku = sku;
        this._name = _name;
        this.price = price;
        this.count = count;
        this.rate = rate;
        priceText.text = "$" + price;
        numText.text = count.ToString();
    }
    public void Purchase() {
        dscore.EventModule.fireIn("purchase", sku);
        dscore.EventModule.fireIn("analyticsReqPurchase", sku,price);
    }
}
