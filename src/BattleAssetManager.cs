/*
 * Tracks battle-time people and oil, reachable through a static Instance set in Awake. init draws
 * oil from the base stock into the battle pool up to maxOil and keeps the rest in oilReserve. A
 * coroutine started in Start then moves oilAddStep from the reserve each second. Deaths reported
 * by the event module cost people or grant one oil, and the static costOil totals all oil drawn.
 */
using dscore;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BattleAssetManager : MonoBehaviour {

    private static BattleAssetManager instance;


    public BattleAssetInfo info;
    private int oilReserve;
    public static int costOil; 



    //管理战斗资源
    public static BattleAssetManager Instance {
        get { return instance; }
    }

    void Awake() {
        instance = this;
    }

    // 定时自动增加资源
    void Start() {
        EventModule.registerOut("onCharacterDie", this, "onCharacterDie");
        StartCoroutine(AutoAddResources());
    }

    private void OnDestroy() {
        EventModule.deregisterOut(this);
    }
    //角色死亡的回调
    public void onCharacterDie(BaseCharacter character) {
        if (character.combat_flag == GlobalDefine.PLAYER_FLAG) {
            info.people -= character.info.expendPeopleNum;
        } else {
            // 石油增加，不超过上限
            if ((this.info.oil + 1) > this.info.maxOil)
                return;
            this.info.oil += 1;
        }
    }

    internal void init() {
        oilReserve = GameController.core.gameResources.baseAsset.oil;
        if (GameController.core.gameResources.baseAsset.oil > info.maxOil) {
            info.oil = info.maxOil;
            oilReserve -= info.maxOil;
            costOil += info.maxOil;
        } else {
            info.oil = GameController.core.gameResources.baseAsset.oil;
            oilReserve -= GameController.core.gameResources.baseAsset.oil;
            costOil += GameController.core.gameResources.baseAsset.oil;
        }
        
    }

    //自动增加资源
    IEnumerator AutoAddResources() {
        while (true) {
            // Ends the coroutine for good once a full step would empty the reserve; reserve 5 with
            // step 5 stops with 5 still left.
            if (oilReserve - info.oilAddStep <= 0) {
                Dialog.Instance.LogWarning("Not enough oil");
                yield break;
            }
            yield return new WaitForSeconds(1.0f);



            // With oil 8, max 10 and step 5, oil becomes 13 and is clamped to 10, yet the reserve
            // still pays the full 5.
            if (this.info.oil < this.info.maxOil) {
                this.info.oil += info.oilAddStep;
                oilReserve -= info.oilAddStep;
                costOil += info.oilAddStep;

            }
            if (this.info.oil > this.info.maxOil) {
                this.info.oil = this.info.maxOil;
            }
        }
    }


}
