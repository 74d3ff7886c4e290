/*
 * Keeps a pool of table rows for each item type under a UITable and refills them from a list of
 * ITableItemData. A refresh first counts the data per type, then creates missing rows through
 * InstantiateDelegeta and hides extras. It then gives each data entry the next free row of its
 * type and sets that row's UID to the data index. Finally it hides every pooled row that was not
 * filled and repositions the table. Rows are only hidden, never destroyed, so later refreshes
 * reuse them. Awake finds the UITable and UIDraggablePanel among the children, and dragging is
 * switched off if no panel is found.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemTable : ItemBase
{
    public delegate TableItemBase InstantiateNewItemDelegeta(int type);

    private bool ReverseOrder = false;
    public bool IsDraggable = true;
    public bool NeedUpdateColliderAfterFillData = false;
    /// <summary>
    /// Must be set before a refresh needs more rows of some type than the pool holds; it builds one
    /// row for the given type.
    /// </summary>
    public InstantiateNewItemDelegeta InstantiateDelegeta;

    // 布局工具与拖动组件引用
    protected UITable TableScript;
    protected UIDraggablePanel DraggablePanelScript;
    /// <summary>
    /// For each item type, every row created so far in creation order; list positions are the slots
    /// GetTableItemForFill hands out.
    /// </summary>
    private readonly Dictionary<int, List<TableItemBase>> _itemMap = new Dictionary<int, List<TableItemBase>>();
    /// <summary>
    /// Count of data entries per type in the current refresh, rebuilt by EnsureCapacity.
    /// </summary>
    private readonly Dictionary<int, int> _itemCountMap = new Dictionary<int, int>();
    /// <summary>
    /// For each type, the next pool slot to fill in this refresh; after filling, it equals the
    /// number of rows used.
    /// </summary>
    private readonly Dictionary<int, int> _itemFillIdxMap = new Dictionary<int, int>();

    private Vector3 _lastPos;

    public void SetContentPosition(float x, float y, bool now)
    {
        if (DraggablePanelScript != null)
        {
            DraggablePanelScript.SetDragAmount(x, y, false);
        }
    }

    //-------------------------------------------------------------------------
    // 刷新ListBase使用
    //-------------------------------------------------------------------------
    public void DeActiveItems()
    {
        foreach (List<TableItemBase> items in _itemMap.Values)
        {
            foreach (TableItemBase item in items)
            {
                item.DeActive();
            }
        }
    }

    private void DeActiveUnUsedItems()
    {
        foreach (KeyValuePair<int, List<TableItemBase>> itemPair in _itemMap)
        {
            int filledIdx = 0;
            // Types with no data in this refresh have no entry, so filledIdx stays 0 and all their
            // rows are hidden.
            _itemFillIdxMap.TryGetValue(itemPair.Key, out filledIdx);
            for (int i = filledIdx; i < itemPair.Value.Count; ++i)
            {
                itemPair.Value[i].DeActive();
            }
        }
    }
    //-------------------------------------------------------------------------
    // 刷新ListBase使用 -END
    //-------------------------------------------------------------------------

    public void Reposition()
    {
        TableScript.Reposition();
    }

    /// <summary>
    /// Order matters. EnsureCapacity must run first so every type has enough rows, and it clears
    /// the fill indices that DeActiveUnUsedItems reads afterwards. Example: types [1, 2, 1] fill
    /// row 1[0] with UID 0, row 2[0] with UID 1 and row 1[1] with UID 2.
    /// </summary>
    public void RefreshItemByObjectsList<T>(System.Collections.Generic.List<T> datas, bool reposition = true) where T : ITableItemData
    {
        if (TableScript != null)
        {
            _lastPos = TableScript.transform.localPosition;
        }
        EnsureCapacity(datas);
        FillDataByObjects(datas);
        this.DeActiveUnUsedItems();
        if(reposition)
        {
            this.Reposition();
        }
    }

    /// <summary>
    /// 填充Item 显示的数据
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="datas"></param>
    private void FillDataByObjects<T>(List<T> datas) where T : ITableItemData
    {
        if (ReverseOrder)
        {
            for (int i = datas.Count - 1; i >= 0; i--)
            {
                this.FillSingleItem(datas[i], i);
            }
        }
        else
        {
            for (int i = 0; i < datas.Count; i++)
            {
                this.FillSingleItem(datas[i], i);
            }
        }
    }

    //填充一个Item
    private void FillSingleItem(ITableItemData data, int idx)
    {
        var item = GetTableItemForFill(data.GetItemType());
        if (data == null)
        {
            item.DeActive();
        }
        else
        {
            item.UID = idx;
            item.FillData(data);
            item.Active();
            if (IsDraggable && NeedUpdateColliderAfterFillData)
            {
                NGUITools.AddWidgetCollider(item.gameObject); // 增加碰撞体
            }
        }
    }

    /// <summary>
    /// 确保每种类型的item数量足够. 会创建ItemTem.
    /// </summary>
    /// <param name="datas"></param>
    private void EnsureCapacity<T>(List<T> datas) where T : ITableItemData
    {
        _itemCountMap.Clear();
        _itemFillIdxMap.Clear();
        foreach (T data in datas)
        {
            int itemType = data.GetItemType();
            if (!_itemCountMap.ContainsKey(itemType))
            {
                _itemCountMap[itemType] = 0;
            }
            // Example: types [1, 2, 1] give counts {1: 2, 2: 1}.
            _itemCountMap[data.GetItemType()] += 1;
        }

        foreach (KeyValuePair<int, int> item in _itemCountMap)
        {
            this.EnsureCapacity(item.Key, item.Value);
        }

    }

    private void EnsureCapacity(int type, int count)
    {
        if (!_itemMap.ContainsKey(type))
        {
            _itemMap[type] = new List<TableItemBase>();
        }
        int delta = count - _itemMap[type].Count;
        // Grows the pool until it holds count rows of this type; if it is already large enough,
        // delta is zero or negative and nothing is created.
        for (; delta > 0; --delta)
        {
            AddNewTableItem(type);
        }

        //多填的隐藏,没填的不会变
        if (delta < 0)
        {
            // Surplus rows get UID -1 and are hidden here; DeActiveUnUsedItems hides them again
            // after filling.
            for (int i = count; i < _itemMap[type].Count; i++)
            {
                _itemMap[type][i].UID = -1;
                _itemMap[type][i].DeActive();
            }
        }
    }

    //没有在表格内的对象放新的.
    private TableItemBase AddNewTableItem(int type)
    {
        DebugLog.Assert(InstantiateDelegeta != null);
        var item = InstantiateDelegeta(type);
        var itemTransform = item.transform;
        // Rows are parented to the UITable's transform, so Init must have found the table first.
        itemTransform.parent = TableScript.transform;
        itemTransform.localPosition = Vector3.zero;
        itemTransform.localScale = Vector3.one;

        if (IsDraggable)
        {
            // Drag contents pointing at the panel let a drag on the row scroll the table, and the
            // widget collider lets the row receive input.
            var content = itemTransform.GetComponent<UIDragPanelContents>();
            if (content == null) content = itemTransform.gameObject.AddComponent<UIDragPanelContents>();
            content.draggablePanel = DraggablePanelScript;

            NGUITools.AddWidgetCollider(item.gameObject); // 增加碰撞体
        }

        _itemMap[type].Add(item);

        return item;
    }

    /// <summary>
    /// 返回一个可用与数据填充的TableItemBase.
    /// </summary>
    /// <returns></returns>
    private TableItemBase GetTableItemForFill(int type)
    {
        if (!_itemFillIdxMap.ContainsKey(type))
        {
            _itemFillIdxMap[type] = 0;
        }
        // There is no bounds check here; the slot must exist, which EnsureCapacity ensures when it
        // has run on the same data.
        int idx = _itemFillIdxMap[type];
        var res = _itemMap[type][idx];

        _itemFillIdxMap[type]++;

        return res;
    }


    #region 初始化
    void Awake()
    {
        Init();
    }

    protected override void Init()
    {
        base.Init();

        // 查询必须组件引用
        if (TableScript == null)
        {
            // Inactive children are searched too, and the first UITable found is used.
            var cp = this.gameObject.GetComponentsInChildren<UITable>(true);
            if (cp.Length > 0)
                TableScript = cp[0];
            else
                Debug.LogError("Cant find UITable in children!");
        }

        if (DraggablePanelScript == null)
        {
            var cp = this.gameObject.GetComponentsInChildren<UIDraggablePanel>(true);
            if (cp.Length > 0)
                DraggablePanelScript = cp[0];
            else
            {
                IsDraggable = false;
                Debug.LogWarning("Cant find UIDraggablePanel in children, Disable Draggable!");
            }
        }
    }
    #endregion
}
