/*
 * Map entry showing a map's name, output resource, output level, peak output for its current
 * buildings, building icons and state. Create lets the OnCreateBuilding handler act, and only then
 * does Refresh redraw, so the display reflects what that handler changed.
 */
using UnityEngine;
using UnityEngine.UI;
public class MapUILabel : MonoBehaviour {
    [SerializeField]
    private Text nameText;
    [SerializeField]
    private Text resTypeText;
    [SerializeField]
    private Text outputLevelText;
    [SerializeField]
    private Text outputValueText;
    [SerializeField]
    private Image[] buildIcon;
    [SerializeField]
    private Text levelText;
    [HideInInspector]
    public Map target;
    public BaseAsset currentCost;
    public event ClickHandler<MapUILabel> OnCreateBuilding;
    public void Init(Map map) {
        target = map;
        Refresh();
    }
    public void Refresh() {
        nameText.text = target.info._name;
        resTypeText.text = DSTranslation.GetResName(target.info.outputType);
        outputLevelText.text = target.info.outputLevel.ToString();
        outputValueText.text = target.GetGrowthRate(target.info.building).Max.ToString();
        SetBuildIcon(target.info.building);
        levelText.text = target.info.mapState.ToString();
        // With 1 building this loads the cost of building 2; at 3 or more nothing is fetched and
        // currentCost keeps its last value.
        if(target.info.building < 3)
        currentCost = dscore.DatabaseMgr.GetBuildingCost(target.info.building + 1);
    }
    public void Create() {
        if (OnCreateBuilding != null) {
            OnCreateBuilding(this);
        }
        Refresh();
    }
    void SetBuildIcon(int building) {
        // Sets the first `building` icons to sprite 300; buildIcon needs at least that many
        // entries, and icons past that count stay as they were.
        for (int i = 0; i < building; i++) {
            buildIcon[i].sprite = SpriteMgr.GetObjectSprite(300);
        }
    }
    internal void Remove() {
        Destroy(gameObject);
    }
}
