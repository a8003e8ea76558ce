/*
 * Totals a trade across several resource rows and carries it out as a sale or a purchase,
 * depending on isSell. Each row reports its own price and resource amount. OnValueChanged sums
 * them into totalPrice and totalRes, and BuyAndSell reads those fields, so OnValueChanged must run
 * after any row change and before a trade. Selling spends the resources and gains money; buying
 * spends money and gains the resources.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResShop : MonoBehaviour
{
    public float totalPrice;

    private BaseAsset totalRes;

    public bool isSell;

    [SerializeField]
    private ResUILabel[] resLabels;

    [SerializeField]
    private Text totalPriceText;

    public void OnValueChanged()
    {
        totalPrice = 0;
        totalRes = BaseAsset.Zero;
        for(int i=0;i< resLabels.Length;i++)
        {
            // Both totals are rebuilt from zero on every call, so they always match the current
            // rows.
            totalPrice += resLabels[i].GetTotalPrice();
            totalRes += resLabels[i].GetTotalRes();
        }
        totalPriceText.text ="Total：" + Mathf.Abs(totalPrice);
       
    }

    public void ClearAll()
    {
        for (int i = 0; i < resLabels.Length; i++)
        {
            resLabels[i].SetNum(0);
        }
        OnValueChanged();
    }

    public void BuyAndSell()
    {
        if (totalPrice==0) {
            Dialog.ShowMessagePane("Trade", "Please input the quantity to be traded");
            return;
        }

        BaseAsset totalAsset = new BaseAsset();
        // The cast truncates, so a total of 12.7 trades as 12 money.
        totalAsset.money = (int)totalPrice;
        if (isSell)
        {
            // Stops without a message when the player lacks the resources. The negated asset
            // passed to Expend afterwards adds money instead of spending it.
            if (!GameController.core.gameResources.ResEnough(totalRes))
            {
                return;
            }
            GameController.core.gameResources.Expend(totalRes);
            GameController.core.gameResources.Expend(-totalAsset);
           
        }
        else
        {
            if (!GameController.core.gameResources.ResEnough(totalAsset))
            {
                return;
            }
            GameController.core.gameResources.Expend(-totalRes);
            GameController.core.gameResources.Expend(totalAsset);
           
        }
        Reset();

        Dialog.ShowMessagePane("Transaction", "the transaction was successful");
    }

    public void Reset()
    {
        totalPrice = 0;
        totalPriceText.text = "0";
        for (int i = 0; i < resLabels.Length; i++)
        {
            resLabels[i].Reset();
        }
    }

}
