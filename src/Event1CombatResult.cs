/*
 * Combat result whose station-death handler shows the result panel with the text "Finished" and
 * plays the sound with true. It then fills the drop and dead lists, whichever side's station died.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Event1CombatResult : CombatResult
{
    

    #region 重写父类方法

    /// <summary>
    /// 指挥部死亡
    /// </summary>
    /// <param name="station">指挥部对象</param>
    public override void onStationDie(BaseCharacter station)
	{
		panel.SetActive(true);
		PlaySound(true);
		resultText.text = "Finished";
		CreateDropObjList();
		CreateDeadList();

    }

	
	#endregion

}
