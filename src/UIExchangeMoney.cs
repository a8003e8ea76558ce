/*
 * Converts diamonds, stored in the asset's gold field, into money at rate per diamond. AddDiamond
 * adjusts the pending count and RefreshUI recomputes money for display. Exchange spends the
 * diamonds and adds diamond*rate money, so 3 diamonds at the default rate of 100 give 300.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIExchangeMoney : MonoBehaviour
{
    [SerializeField]
    private Text moneyText;

    [SerializeField]
    private Text diamondText;

    private int diamond;

    public int money;

    public int rate = 100;


    public void Exchange() {
        if (diamond <= 0)
        {
            return;
        }

        BaseAsset baseAsset = new BaseAsset();
        baseAsset.gold = diamond;

        BaseAsset newAsset = new BaseAsset();
        newAsset.money = diamond * rate;

        if (GameController.core.gameResources.ResEnough(baseAsset))
        {
            GameController.core.gameResources.Expend(baseAsset);
            dscore.DatabaseMgr.AddBaseAsset(newAsset);
            Dialog.ShowMessagePane("Exchange", "Exchange succeeded! Get money：" + money);
            Reset();
        }
    }

    public void AddDiamond(int diamond) {
        // Rejects any change that would drop the count below zero: with 2 pending, adding -3 is
        // ignored.
        if (this.diamond + diamond >= 0) {
            this.diamond += diamond;
            RefreshUI();
        }
    }

    public void RefreshUI() {
        money = diamond * rate;
        diamondText.text = diamond.ToString();
        moneyText.text = money.ToString();
    }

    public void Reset() {
        diamond = 0;
        money = 0;
        diamondText.text = "0";
        moneyText.text = "0";
    }


}
