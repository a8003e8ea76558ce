/*
 * Info bar with a static Instance: it shows a character's name, a full stat sheet on panel 0 of
 * its UIPanelGroup, or a skill's description on panel 1.
 */
using dscore;
using static UI_RD_Center;
using UnityEngine;
using UnityEngine.UI;

public class InformationBar : MonoBehaviour
{
    public static InformationBar Instance;
    public Text discribe;
    public CMProperties properties;

    public static Text discribeIntance;

    private void Awake()
    {
        Instance = this;
    }

    public void Start()
    {
        // Makes the description text reachable through a static field once Start has run.
        discribeIntance = discribe;
    }

    public void ShowCharacterDes(BaseInfo info)
    {
        discribe.text = info._name;
    }

    public void ShowInformation(BaseInfo info)
    {
        GetComponent<UIPanelGroup>().ShowPanel(0);
        this.properties.name.text = info._name;
        this.properties.lv.text = info.level.ToString();
        // f2 gives two decimals, so an hp of 120 shows as 120.00; the stats below hp, damage and
        // defence use their default text.
        this.properties.hp.text = info.baseAttribute.hp.ToString("f2");
        this.properties.attack.text = info.baseAttribute.damage.ToString("f2");
        this.properties.defense.text = info.baseAttribute.defence.ToString("f2");
        this.properties.moveSpeed.text = info.baseAttribute.moveSpeed.ToString();
        this.properties.attackSpeed.text = info.baseAttribute.attackRate.ToString();
        this.properties.attackDis.text = info.attackDistance.ToString();
        this.properties.CD.text = info.CD.ToString();
        this.properties.oil.text = info.expendOilNum.ToString();
        this.properties.people.text = info.expendPeopleNum.ToString();
    }

    internal void ShowSkillInformation(SkillInfo info)
    {
        GetComponent<UIPanelGroup>().ShowPanel(1);
        discribe.text = info.ToDescribe();
    }
}
