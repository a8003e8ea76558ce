using UnityEngine;

[System.Serializable]
public class BattleAssetInfo {
    /// <summary>
    /// 石油当前储量
    /// </summary>
    public int oil;
    /// <summary>
    /// 人力当前量
    /// </summary>
    public int people;

    /// <summary>
    /// 人力储量供给上限
    /// </summary>
    public int  peopleLimit;
    /// <summary>
    /// 石油储存上限
    /// </summary>
    public int maxOil = 10;
    /// <summary>
    /// 人力存储上限
    /// </summary>
    public int maxPeople = 10;

    public int oilAddStep = 1;
}
