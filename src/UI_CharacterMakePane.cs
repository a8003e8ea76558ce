using UnityEngine;
using UnityEngine.UI;

public class UI_CharacterMakePane : BaseUIPanel
{
    public bool isInfantry;
    public CharacterItem current;
    public Transform labelListRoot;
    public CharacterUILabel labelPrefab;
    public CharacterMake infantryMaker;
    public CharacterMake machineMaker;
    [SerializeField]
    private InputField numInput;
    [SerializeField]
    private Text expendText;
    [SerializeField]
    private Text numText;
    [SerializeField]
    private Text queueText;

    public void SetMakeType(bool isInfantry)
    {
        this.isInfantry = isInfantry;
    }

    public override void Show()
    {
        base.Show();
        CharacterUILabel[] labels = labelListRoot.GetComponentsInChildren<CharacterUILabel>();
        for (int i = 0; i < labels.Length; i++)
        {
            labels[i].Remove();
        }

        current = null;
        int defenceType = isInfantry ? DefenceType.Light : DefenceType.Machine;
        for (int i = 0; i < GameController.core.gameResources.army.Count; i++)
        {
            CharacterItem item = GameController.core.gameResources.army[i];
            if (item.info.level < 1 || item.info.defenceType != defenceType)
                continue;

            CharacterUILabel label = Instantiate(labelPrefab);
            label.transform.SetParent(labelListRoot);
            label.Init(item);
            label.onClick += label_onClick;
            if (current == null)
            {
                label.OnClick();
            }
        }
    }

    void label_onClick(CharacterUILabel obj)
    {
        current = obj.citem;
        current.info.num = dscore.DatabaseMgr.GetCharacterNum(current.info.id);
        dscore.DatabaseMgr.GetCharacterCost(current, true);
        expendText.text = current.expendRes.ToDescription(true);
    }

    void Update()
    {
        string queue = string.Empty;
        foreach (CharacterMake.MakeItem item in GetMaker().GetMakeItemList())
        {
            queue += GameController.core.gameResources.GetCharacterItem(item.id).info._name + " x" + item.num + "\n";
        }
        queueText.text = queue;
        numText.text = current == null ? string.Empty : current.info._name + ": " + current.info.num;
    }

    CharacterMake GetMaker()
    {
        return isInfantry ? infantryMaker : machineMaker;
    }

    public void Make()
    {
        CharacterMake maker = GetMaker();
        int num;
        if (!int.TryParse(numInput.text, out num) || num < 1)
        {
            Dialog.ShowMessagePane("Make", "Please input the quantity to be made");
            return;
        }
        BaseAsset cost = current.expendRes * num;
        if (!maker.activate)
        {
            cost.gold += maker.activateCost;
        }

        if (GameController.core.gameResources.ResEnough(cost))
        {
            GameController.core.gameResources.Expend(cost);
            maker.activate = true;
            maker.AddMakeItem(current, num);
        }
    }
}
