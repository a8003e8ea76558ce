/*
 * Builds the inventory grid. Show starts a coroutine that reloads all items from DatabaseMgr,
 * sorts them by type and sizes the panel. It then spawns one ObjUIGrid per item with a non-zero
 * num, one frame apart. Clicking a grid moves the selection effect onto it and opens the info
 * panel for it. A quarter second after a build the first grid is clicked automatically.
 */
using dscore;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Backpack : MonoBehaviour
{
    #region 内部变量

    //物品面板
    [SerializeField]
    private Transform objListRoot;

    //物品预制件
    [SerializeField]
    private ObjUIGrid objGridPrefab;

    //物品信息面板
    [SerializeField]
    private ObjInfoUI objInfoPanel;

    //选中特效
    public SelectUIGrid selectEffect;

    //物品列表
    public System.Collections.Generic.List<DSObject> objList = new System.Collections.Generic.List<DSObject>();

    //当前高亮物品item
    [HideInInspector]
    public ObjUIGrid current;

    //初始面板高度
    public float defaultSize;

    /// <summary>
    /// Guard for CreateObjList: it is false while a build runs, so a Show call during a build does
    /// nothing; OnDisable reopens it so an interrupted build can't leave it shut.
    /// </summary>
    private bool createObjListFinished = true;

    #endregion 内部变量

    private void Awake()
    {
        // Panel height as laid out in the scene, read before any resizing and used as the base
        // size whenever the grid is resized.
        defaultSize = objListRoot.GetComponent<RectTransform>().sizeDelta.y;
    }

    //显示
    public void Show()
    {
        StartCoroutine(CreateObjList());
    }

    private void OnDisable()
    {
        createObjListFinished = true;
    }

    //创建物品列表
    private IEnumerator CreateObjList()
    {
        if (createObjListFinished)
        {
            createObjListFinished = false;

            var rt = objListRoot as RectTransform;
            var row = 0;
            objList.Clear();
            Clear();
            DatabaseMgr.GetAllObjList(objList);
            // Ascending by type: for types 3 and 1 the lambda returns 2, so the type 1 item comes
            // first.
            objList.Sort((DSObject obj, DSObject obj2) =>
             {
                 return obj.type - obj2.type;
             });

            // Counts only items with a non-zero num, the same ones the next loop draws, so the
            // panel is sized for exactly those grids.
            for (int k = 0; k < objList.Count; k++)
            {
                if (objList[k].num == 0) continue;
                row++;
            }
            rt.SetSizeForGridLayout(RectTransform.Edge.Top, 128, row, defaultSize, 5);

            for (int i = 0; i < objList.Count; i++)
            {
                if (objList[i].num == 0) continue;

                row++;

                ObjUIGrid grid = Instantiate(objGridPrefab);
                grid.transform.SetParent(objListRoot);
                grid.transform.localScale = Vector3.one;
                grid.Init(objList[i]);
                grid.onClick += Grid_onClick;
                yield return new WaitForEndOfFrame();
            }

            // SelectDefault clicks the first grid 0.25 s later, while the guard is reopened right
            // away, before that call.
            Invoke("SelectDefault", 0.25f);
            createObjListFinished = true;
        }
    }

    private void Grid_onClick(ObjUIGrid t)
    {
        current = t;
        selectEffect.Show(current.transform);
        Refresh();
        objInfoPanel.target = t;
        objInfoPanel.Show();
    }

    #region 物品
    public void AddObj()
    {
    }

    //清空物品列表
    public void Clear()
    {
        selectEffect.Hide();
        ObjUIGrid[] grids = objListRoot.GetComponentsInChildren<ObjUIGrid>();
        for (int i = 0; i < grids.Length; i++)
        {
            grids[i].Remove();
        }
    }

    private void SelectDefault()
    {
        if (objListRoot.childCount == 0) return;
        ObjUIGrid obj = objListRoot.GetChild(0).GetComponent<ObjUIGrid>();
        if (obj != null)
        {
            obj.OnClick();
            objInfoPanel.Show();
        }
    }
    #endregion 物品

    public void Refresh()
    {
    }

    public void Use()
    {
    }
}
