// The "World" scene: the camera (with CameraPosition), the provinces (one Map per MapConfig id
// 1..9, named by that id) under WorldMapMgr (tag "CountryMapManager"), their materials and the
// touch handler.
using System.Collections.Generic;
using UnityEngine;
using static Layout;

public static class WorldScene
{
    public static void Lay()
    {
        // The root is switched on only at the end, after every child and field below is filled in.
        GameObject root = Go("World", null, false);

        Camera camera = Add<Camera>(root.transform, "Main Camera");
        camera.gameObject.tag = "MainCamera";
        // With orthographicSize 50 the camera's view is 100 units tall, and it sits 100 units up.
        camera.orthographicSize = 50;
        camera.transform.position = new Vector3(0, 100, 0);
        camera.gameObject.AddComponent<CameraPosition>().cam = camera;

        MapMaterials materials = Add<MapMaterials>(root.transform, "MapMaterials");
        materials.select = Material("select");
        materials.canOccupy = Material("canOccupy");
        // occupy is an array holding one material. money, oil, iron and rare each get three
        // materials from Materials.
        materials.occupy = new[] { Material("occupy") };
        materials.cannotOccupy = Material("cannotOccupy");
        materials.none = Material("none");
        materials.money = Materials("money");
        materials.oil = Materials("oil");
        materials.iron = Materials("iron");
        materials.rare = Materials("rare");

        WorldMapMgr mgr = Add<WorldMapMgr>(root.transform, "WorldMapMgr");
        mgr.gameObject.tag = "CountryMapManager";
        mgr.maps = new List<Map>();
        for (int id = 1; id <= 9; id++)
        {
            // Each province's GameObject is named by its id ("1" to "9"), and the list keeps them
            // in id order.
            Map map = Add<Map>(mgr.transform, id.ToString());
            map.info = new Map.MapInfo();
            map.gameObject.AddComponent<MeshRenderer>();
            map.gameObject.AddComponent<BoxCollider>();
            // Lays the provinces on a 20-unit grid. For example, id 1 goes to (20,0,0), id 3 to
            // (0,0,20), id 5 to (40,0,20) and id 9 to (0,0,60).
            map.transform.localPosition = new Vector3(id % 3 * 20, 0, id / 3 * 20);
            mgr.maps.Add(map);
        }

        Add<UITester>(root.transform, "UITester");
        root.SetActive(true);
    }

    static Material Material(string name)
    {
        Material material = new Material();
        material.name = name;
        return material;
    }

    /// <summary>
    /// For example, Materials("oil") returns materials named oil1, oil2 and oil3, in that order.
    /// </summary>
    static Material[] Materials(string name)
    {
        return new[] { Material(name + "1"), Material(name + "2"), Material(name + "3") };
    }
}
