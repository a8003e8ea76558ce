/*
 * Market entry for one resource: Start calls Init, which gets the rates and shows the buy or sell
 * price per kg, then RefreshUI. The chosen amount lives in currentNum, and GetTotalPrice and
 * GetTotalRes turn it into a price and a BaseAsset.
 */
using UnityEngine;
using UnityEngine.UI;
public class ResUILabel : MonoBehaviour {
    [SerializeField]
    private Text nameText;
    [SerializeField]
    private Text numText;
    [SerializeField]
    private Text priceText;
    public ResType resKind;
    public float buyPrice { get; private set; }
    public float sellPrice { get; private set; }
    public int currentNum;
    public bool isSell;
    private void Start() {
        Init();
        RefreshUI();
    }
    public void Init() {
        float price = 0;
        // Receives the label itself; buyPrice and sellPrice are read right after, and SetPrice is
        // the public way to set them.
        dscore.DatabaseMgr.SetMarketRate(this);
        if (isSell) {
            price = sellPrice;
        } else {
            price = buyPrice;
        }
        priceText.text = price + "/kg";
    }
    public void AddNum(int num) {
        currentNum += num;
    }
    public void SetNum(int num) {
        currentNum = num;
        RefreshUI();
    }
    public float GetTotalPrice() {
        RefreshUI();
        // For example, 20 units at a sell price of 1.5 give 30.
        if (isSell) {
            return currentNum * sellPrice;
        } else {
            return currentNum * buyPrice;
        }
    }
    public BaseAsset GetTotalRes() {
        BaseAsset asset;
        asset = new BaseAsset();
        // Only the field for resKind gets currentNum; None and any other kind give an empty
        // BaseAsset.
        switch (resKind) {
            case ResType.None:
                break;
            case ResType.Iron:
                asset.iron = currentNum;
                break;
            case ResType.Money:
                asset.money = currentNum;
                break;
            case ResType.Oil:
                asset.oil = currentNum;
                break;
            case ResType.Rare:
                asset.rare = currentNum;
                break;
            default:
                break;
        }
        return asset;
    }
    public void SetPrice(float buy, float sell) {
        buyPrice = buy;
        sellPrice = sell;
    }
    public void RefreshUI() {
        nameText.text = DSTranslation.GetResName(resKind);
        numText.text = string.Empty + currentNum;
    }
    /// <summary>
    /// Unity also calls a MonoBehaviour method named Reset in the editor when the component is
    /// added or reset.
    /// </summary>
    public void Reset() {
        currentNum = 0;
        RefreshUI();
    }
}
