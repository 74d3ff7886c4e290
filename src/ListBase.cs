/*
 * Shows a vertical list of rows cloned from itemPrefab under a UIGrid inside a clipped UIPanel.
 * Each refresh hides all rows, clones more if the data is longer than the pool, and fills rows 0
 * to n-1 with uID equal to their index. It then repositions the grid and tells the grid and drag
 * panel to lay out again. A row click reaches OnGridButtonClicked through ListItemBase and is
 * passed on to delegateOnListItemClicked. The static Create methods instantiate a list widget
 * prefab under a parent, set its item prefab and click delegate, and can also set its clip size.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("UI/Items/ListBase")]
public class ListBase : ItemBase
{
    //元素的点击响应
    public delegate void OnListItemClicked(ListItemBase item);

    public string prefabName;

    public GameObject itemPrefab;
    public OnListItemClicked delegateOnListItemClicked;

    /// <summary>
    /// When on, cellHeight is taken on each reposition from the bounds of the grid's first child.
    /// </summary>
    public bool autoCalcGridHeight = true; // 自动计算Grid的高度
    /// <summary>
    /// When on, the grid is moved so its first row sits at the top of the panel's clip area.
    /// </summary>
    public bool autoAdjustGridPosition = true; //自动调整scrollBar的坐标

    protected UIGrid gridScript; //UIGrid 脚本
    protected UIDraggablePanel draggableScript; //UIDraggablePanel 脚本
    protected UIPanel panelScript;
    protected Transform gridTrans;

    public bool isDragable = true;

    /// <summary>
    /// Widget prefab loaded once by CreateListWidgetFromPath and reused by later calls.
    /// </summary>
    private static GameObject defaultListBase;
    private static string defaultListBasePath = "ui_view/items/UIWidget/ListWidget";

    protected List<ListItemBase> listItems = new List<ListItemBase>(); //列表

    //-------------------------------------------------------------------------
    //往List里填数据
    //-------------------------------------------------------------------------
    public void RefreshItemsByData(ItemDataBase[] data)
    {
        // 把之前的Active了的Item全部设置为DeActive;
        DeActionItems();

        // 确保额外List足够多. 会创建新的空Item等
        EnsureCapacity(data.Length);

        // 填充Grid
        FillDataByItemData(data);

        // 重排
        RePosition();
    }

    /// <summary>
    /// Same steps as RefreshItemsByData, but with raw objects, so the row component must override
    /// FillDataByObject.
    /// </summary>
    public void RefreshItemsByObjects(object[] data)
    {
        DeActionItems();
        EnsureCapacity(data.Length);
        FillDataByObjects(data);
        RePosition();
    }

    private void FillDataByItemData(ItemDataBase[] data)
    {
        for (int i = 0; i < data.Length; ++i)
        {
            listItems[i].FillData(data[i]);
            // uID equals the list index, which OnGridButtonClicked relies on to index listItems.
            listItems[i].uID = i;
            listItems[i].Active();
        }
    }

    private void FillDataByObjects(object[] data)
    {
        for (int i = 0; i < data.Length; i++)
        {
            listItems[i].FillDataByObject(data[i]);
            listItems[i].uID = i;
            listItems[i].Active();
        }
    }

    //根据数据data的长度, 数据个数小于当前列表数时隐藏多余列表项. 大于当前列表项时主动增加item
    private void EnsureCapacity(int count)
    {
        // Empty data returns before any trimming, but the refresh methods have already hidden
        // every row.
        if (count < 1)
            return;

        int delta = count - listItems.Count;
        for (; delta > 0; --delta)
        {
            AddNewGridItem();
        }

        //现有的list能用才用,不够的话还需要new点出来
        if (delta < 0)
        {
            // Surplus rows stay in the pool with uID -1, so GetItemByUID no longer finds them by
            // their old index.
            for (int i = count; i < listItems.Count; i++)
            {
                listItems[i].DeActive();
                listItems[i].uID = -1;
            }
        }
    }

    private void RePosition()
    {
        if (gridScript.transform.GetChildCount() <= 0)
            return;

        if (autoCalcGridHeight)
        {
            // Bounds of the first child in grid-local space; their height becomes the row pitch.
            var b = NGUIMath.CalculateRelativeWidgetBounds(gridScript.transform.GetChild(0));
            gridScript.cellHeight = b.size.y;
        }

        // clipRange.w is the clip height, so the grid's y is height/2 - cellHeight/2. For example,
        // a 400 high clip with 80 high rows puts the grid at y = 160.
        if (autoAdjustGridPosition)
        {
            if (panelScript == null)
                panelScript = this.gameObject.GetComponentInChildren<UIPanel>();

            if (panelScript == null)
                DebugLog.Log("Can't find UIPanel Script in children!");

            //设置grid的坐标
            gridTrans.localPosition = new Vector3(0, panelScript.clipRange.w / 2 - gridScript.cellHeight * 0.5f, 0);
        }

        //使grid 明确需要reposition，重绘界面
        gridScript.repositionNow = true;

        // 刷新拖动来限制拖动范围
        if (draggableScript)
        {
            // Runs after the grid has moved, so scrolling is clamped to the new content.
            draggableScript.ResetPosition();
        }
    }

    private void DeActionItems()
    {
        foreach (var item in listItems)
        {
            // Hides rows without touching uID, so hidden rows keep their old uID until they are
            // refilled or trimmed.
            NGUITools.SetActive(item.gameObject, false);
        }
    }

    public ListItemBase GetItemByUID(int id)
    {
        foreach (var item in listItems)
        {
            if (item.uID == id)
            {
                return item;
            }
        }

        return null;
    }

    public void OnGridButtonClicked(int uid)
    {
        DebugLog.Log("button clicked! uID is:" + uid);
        if (delegateOnListItemClicked != null)
        {
            // uid is used directly as a list index, which works because fills set uID to the row's
            // position.
            delegateOnListItemClicked(listItems[uid]);
        }
    }

    public void SetClipSize(Vector4 rect)
    {
        if (panelScript == null)
        {
            panelScript = this.gameObject.GetComponentInChildren<UIPanel>();
        }

        if (panelScript != null)
        {
            panelScript.clipRange = rect;
        }
    }

    /// <summary>
    /// Returns null if any argument is null. Instantiate runs the widget's Awake at once, so grid
    /// references exist before the prefab and delegate are set. Rows are cloned only on the first
    /// refresh, so turning off dragging for a null delegate still affects every row.
    /// </summary>
    public static ListBase CreateListWidgetWithoutChange(Transform parent, GameObject widgetPrefab, GameObject itemPrefab, OnListItemClicked deleget = null)
    {
        if (widgetPrefab == null || parent == null || itemPrefab == null)
        {
            return null;
        }

        var widget = Instantiate(widgetPrefab) as GameObject;
        // Assigning transform.parent keeps world scale, so copying the parent's lossy scale first
        // leaves the widget at about unit local scale under the parent.
        widget.transform.localScale = parent.lossyScale;
        widget.transform.parent = parent;

        var script = widget.GetComponent<ListBase>();
        script.itemPrefab = itemPrefab;
        script.delegateOnListItemClicked = deleget;

        if (deleget == null)
        {
            script.isDragable = false;
        }

        return script;
    }

    public static ListBase CreateListWidget(Transform parent, GameObject widgetPrefab, GameObject itemPrefab, Vector3 centerDownPos, Vector2 clipWH, OnListItemClicked deleget = null)
    {
        if (widgetPrefab == null || parent == null || itemPrefab == null)
        {
            return null;
        }

        var widget = Instantiate(widgetPrefab) as GameObject;
        widget.transform.localScale = parent.lossyScale;
        widget.transform.parent = parent;
        var pos = centerDownPos;
        // Set after parenting, so the position is in the parent's local space.
        widget.transform.localPosition = pos;

        var script = widget.GetComponent<ListBase>();
        script.itemPrefab = itemPrefab;
        script.delegateOnListItemClicked = deleget;

        if (deleget == null)
        {
            script.isDragable = false;
        }

        // The clip is centred on the panel origin with the given width and height.
        Vector4 clipRange = new Vector4(0, 0, clipWH.x, clipWH.y);
        script.SetClipSize(clipRange);
        return script;
    }

    public static ListBase CreateListWidgetFromPath(Transform parent, string itemPrefabPath, Vector3 centerDownPos, Vector3 clipWH, OnListItemClicked deleget = null)
    {
        DebugLog.Assert(!string.IsNullOrEmpty(itemPrefabPath));

        var itemPrefab = Resources.Load(itemPrefabPath) as GameObject;
        DebugLog.Assert(itemPrefab != null);

        defaultListBase = defaultListBase ?? Resources.Load(defaultListBasePath) as GameObject;
        return CreateListWidget(parent, defaultListBase, itemPrefab, centerDownPos, clipWH, deleget);
    }

    #region 初始化
    void Awake()
    {
        Init();
    }

    protected override void Init()
    {
        // The lookup runs only while gridScript is unset. If no grid is found, it logs an error
        // and returns before gridTrans is assigned.
        if (gridScript == null)
        {
            gridScript = this.gameObject.GetComponentInChildren<UIGrid>();
            draggableScript = this.gameObject.GetComponentInChildren<UIDraggablePanel>();

            if (gridScript == null)
            {
                DebugLog.LogError("Can't find UIGrid Script in children!");
                return;
            }

            gridTrans = gridScript.transform;

            if (draggableScript == null)
            {
                isDragable = false;
            }
        }
    }

    private ListItemBase AddNewGridItem()
    {
        var newGrid = Instantiate(itemPrefab) as GameObject;
        var newGridTrans = newGrid.transform;
        newGridTrans.parent = gridTrans;
        newGridTrans.localScale = Vector3.one;
        newGridTrans.localPosition = Vector3.zero;
        
        UIDragPanelContents content = newGrid.GetComponent<UIDragPanelContents>();
        // Lists that are not draggable disable any drag contents on the prefab, so the rows do not
        // scroll the panel.
        if (isDragable)
        {
            if (content == null)
            {
                content = newGrid.AddComponent<UIDragPanelContents>();
            }

            content.draggablePanel = draggableScript;
        }
        else
        {
            if (content != null)
                content.enabled = false;
        }

        var script = newGrid.GetComponent<ListItemBase>();
        // The prefab must carry a ListItemBase; the pool holds that component, not the GameObject.
        DebugLog.Assert(script != null);
        listItems.Add(script);

        return script;
    }

    #endregion
}
