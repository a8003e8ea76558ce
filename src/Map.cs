/*
 * World-map region component. Init reads the region's row from the MapConfig table into MapInfo
 * and parses its drop list. Clicks update WorldMapMgr's current and last selection. The region's
 * material reflects either its occupation state or its resource output, taken from the
 * MapMaterials palette. Occupied regions can unlock CannotOccupy neighbours. OnCreate and
 * GetGrowthRate write and compute building output through DatabaseMgr.
 */
using System.Collections.Generic;
using UnityEngine;
using dscore;

public class Map : MonoBehaviour {
    [System.Serializable]
    public class MapInfo {
        public int id;
        public string _name;
        public string describe;
        public string plot;
        public int building;
        public MapState mapState;
        public ResType outputType;
        public int outputLevel;
        public int commanderLevel;
        public string orderline;
        public string adjacentMapStr;

        public string dropObjsStr;
        public List<DSObject> dropObjList = new List<DSObject>();

        public int scene;
        /// <summary>
        /// Takes the first row matching this id. int.Parse throws if a numeric column holds text.
        /// </summary>
        public void Init(int id) {
            this.id = id;
            Dictionary<string, object> t = new Dictionary<string, object>();
            t.Add("id", id);
            var query = DatabaseMgr.queryTable(GlobalDefine.Tables.MAP_CONFIG, t);
            Dictionary<string, object> row = query[0];
            _name = row["name"].ToString();
            describe = row["discripe"].ToString();
            plot = row["plot"].ToString();
            scene = int.Parse(row["scene"].ToString());
            outputType = DSTranslation.GetOutputType(int.Parse(row["outputtype"].ToString()));
            outputLevel = int.Parse(row["outputlv"].ToString());
            mapState = DSTranslation.GetMapState(int.Parse(row["state"].ToString()));
            building = int.Parse(row["building"].ToString());

            adjacentMapStr = row["neighborid"].ToString();
            orderline = row["orderline"].ToString();
            commanderLevel = int.Parse(row["commanderl"].ToString());
            dropObjsStr = row["drop"].ToString();
            // Drops are parsed last, once every other column has been read.
            InitDropObjs(dropObjsStr);
        }

        private void InitDropObjs(string dropListStr) {
            // Clearing first keeps a repeated Init from doubling the list.
            dropObjList.Clear();
            // Expects "id,num" pairs separated by ';'. For example, "3,2;5,1" gives object 3 ×2
            // and object 5 ×1, and each name is looked up through
            // GameController.core.gameResources.
            string[] objArr = dropObjsStr.Split(new[]{';'},System.StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < objArr.Length; i++) {
                string[] pair = objArr[i].Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                int id = int.Parse(pair[0]);
                int num = int.Parse(pair[1]);
                DSObject obj = new DSObject(id, num);
                obj._name = GameController.core.gameResources.GetObject(obj.id)._name;
                dropObjList.Add(obj);
            }
        }
    }
    public MapInfo  info ;
    public List<Map> adjacentMapList = new List<Map>();
    //用于显示地图是用哪种方式显示 资源， 势力，地区
    public DisplayMode displayMode;
    public BaseAsset outputRate;

    private WorldMapMgr worldMapMgr;
    public Renderer material;//贴图

    public void Init() {
        worldMapMgr = FindObjectOfType<WorldMapMgr>();
        // The GameObject name is the region id, e.g. "12" → 12. A non-numeric name leaves id 0.
        // The Renderer must be fetched before UpdateDes, which assigns its material.
        int.TryParse(this.gameObject.name, out info.id);//设置ID
        material = GetComponent<Renderer>();
        info.Init(info.id);
        UpdateDes();
    }

    public void OnTouchClick() {
        OnClick(false);//处理点击

    }

    public void OnClick(bool ignoreUIElement) {
        // The previous selection moves to last only when a different region is clicked; clicking
        // the current region again changes nothing.
        if (worldMapMgr.current == null) {
            worldMapMgr.current = this;
            worldMapMgr.UpdateDes();
        } else if(worldMapMgr.current != this) {
            worldMapMgr.last = worldMapMgr.current;
            worldMapMgr.current = this;
            worldMapMgr.UpdateDes();
        }
    }

    public void UpdateDes() {

        // Always applies the faction colour, whatever displayMode is.
        UpdateFactionColor();
        if (info.mapState != MapState.HasBeenOccupy)
            return;

        
    }
    /// <summary>
    /// 改变势力地图的地区颜色
    /// </summary>
    public void ShowMapColor() {
        switch (displayMode) {
            case DisplayMode.Faction:
                UpdateFactionColor();
                break;
            case DisplayMode.Resource:
                UpdateResColor();
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// 改变 势力 颜色
    /// </summary>
    private void UpdateFactionColor() {
        switch (info.mapState) {
            case MapState.CanOccupy:
                material.material = MapMaterials.instance.canOccupy;
                break;
            case MapState.HasBeenOccupy:
                material.material = MapMaterials.instance.occupy[0];
                break;
            case MapState.CannotOccupy:
                material.material = MapMaterials.instance.cannotOccupy;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 改变产物颜色
    /// </summary>
    private void UpdateResColor() {
        var materials = MapMaterials.instance;

        // ResType.None is handled before the switch and uses the single none material.
        if (info.outputType == ResType.None) {
            material.material = materials.none;
            return;
        }
        switch (info.outputType) {
            case ResType.Iron:
                // outputLevel is 1-based here; for example, level 2 Iron uses iron[1]. Level 0
                // would index -1.
                material.material = materials.iron[info.outputLevel - 1];
                break;
            case ResType.Money:
                material.material = materials.money[info.outputLevel - 1];
                break;
            case ResType.Oil:
                material.material = materials.oil[info.outputLevel - 1];
                break;
            case ResType.Rare:
                material.material = materials.rare[info.outputLevel - 1];
                break;
            default:
                break;
        }
    }

    public void ShowAdjacentMap() {
        // Only regions in some other state, such as HasBeenOccupy, reveal their neighbours.
        if (info.mapState == MapState.CannotOccupy || info.mapState == MapState.CanOccupy || info.mapState == MapState.None) {
            return;
        }
        string[] adjacentArray = info.adjacentMapStr.Split(';');
        for (int j = 0; j < adjacentArray.Length; j++) {
            int adjacentId;
            // Entries that are empty or non-numeric are skipped.
            if (int.TryParse(adjacentArray[j], out adjacentId)) {
                WorldMapMgr g = GameObject.FindGameObjectWithTag("CountryMapManager").GetComponent<WorldMapMgr>();
                Map m = g.GetMap(adjacentId);
                if (m!=null) {
                    // Only CannotOccupy neighbours are changed, so a repeated call does not add
                    // the same neighbour again.
                    if (m.info.mapState == MapState.CannotOccupy) {
                        this.adjacentMapList.Add(m);
                        m.info.mapState = MapState.CanOccupy;
                        m.UpdateFactionColor();
                    }
                }
                
            }
        }
    }

    public void OnCreate() {
        // Records the next building count with the growth of a single building; the local count
        // increments only afterwards.
        DatabaseMgr.CreateMapBuilding(info.id, info.building + 1, GetGrowthRate(1));
        info.building++;
    }
    public BaseAsset GetGrowthRate(int building) {
        BaseAsset rate;
        rate = new BaseAsset();
        // The enum name lowercased is the column key, e.g. ResType.Oil → "oil".
        string field = info.outputType.ToString().ToLower();
        rate.SetValueByType(field, DatabaseMgr.GetMapOutput(field, info.outputLevel));
        if (info.outputType != ResType.None)
            rate *= info.outputLevel * building;
        return rate;
    }
}
