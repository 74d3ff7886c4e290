/*
 * Lays out a pooled set of item buttons in an NGUI grid and makes the panel draggable and clipped
 * when the content is larger than the clip size. RebuidGrid creates a child "grid" object with a
 * UIGrid and, for top-level grids, a UIDraggablePanel. RefreshItemsByData is the entry point: it
 * grows or hides pooled buttons, lets a subclass fill them through FillDataByItemData, and then
 * either lays them out again or reuses the old layout. RePosition offsets the grid object
 * according to side, and CheckIfDragable sets clipping and drag forwarding. Final drag moves and
 * button resets are deferred to LateUpdate through _needReset until UIGrid has finished
 * repositioning. Sub-grids register with their parent during a refresh and are laid out by it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[AddComponentMenu("UI/Panels/PanelGrid")]
public class PanelGrid : PanelBase
{
    public enum Side
    {
        Left,
        Center,
        Right,
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }

    public Side side = Side.Center;
    /// <summary>
    /// Gap between cells, used in every extent and offset calculation and added to the measured
    /// cell size when autoCalcCellSize is set.
    /// </summary>
    public float blankSize = 4;

    public bool autoCalcCellSize = true;
    public bool CenterOnChild;
    public bool bSubGrid; //这是不是一个子Grid.

    public UIDrawCall.Clipping clippingType = UIDrawCall.Clipping.None;
    /// <summary>
    /// A clip size of zero on the arrangement's axis means CheckIfDragable never enables dragging.
    /// </summary>
    public int clipW;
    public int clipH;

    /// <summary>
    /// When greater than zero, fixes the number of lines and derives UIGrid.maxPerLine from the
    /// item count on each refresh.
    /// </summary>
    public int maxLine = 0;
    public int maxPerLine;
    public float cellWidth;
    public float cellHeight;
    public UIGrid.Arrangement arrangement = UIGrid.Arrangement.Horizontal;

    public GameObject btnPrefabs;

    //script
    protected UIGrid gridScript;
    protected Transform gridTrans;
    protected UIDraggablePanel draggablePanelScript;
    protected UIPanel panelScript;

    bool _isDragable;
    Vector3 _originalPos;
    protected readonly List<ItemBase> _buttons = new List<ItemBase>();

    //subGrid.
    public PanelGrid parentGrid;
    public Vector3 subGridOriginalPos;
    public List<PanelGrid> subGridList = new List<PanelGrid>();

    /// <summary>
    /// Offset applied to the draggable panel in LateUpdate after a layout, so a refresh can keep
    /// the previous scroll position.
    /// </summary>
    public Vector3 _currentMomentum = Vector3.zero;
    /// <summary>
    /// Index to scroll to on the next deferred reset, or -1 for none; it is cleared after use.
    /// </summary>
    public int jumpToItemNow = -1;

    bool _inited;
    /// <summary>
    /// Item count from the last non-empty refresh; it decides whether a full relayout is needed,
    /// and LateUpdate hides buttons at or beyond it.
    /// </summary>
    int _dataNumber;
    float _clipRangeW;
    float _clipRangeH;
    /// <summary>
    /// Set by any layout change and cleared in LateUpdate once UIGrid has repositioned.
    /// </summary>
    bool _needReset;

    void Awake()
    {
        Init();
        _isDragable = false;
    }

    public void EnableUiPanel(bool bEnable)
    {
        if (panelScript != null)
        {
        }
    }
    /// <summary>
    /// The _inited flag makes the grid setup run once, even though RefreshItemsByData calls Init on
    /// each sub-grid every time.
    /// </summary>
    protected override void Init()
    {
        if (!_inited)
        {
            RebuidGrid();
            _inited = true;
        }
    }

    public void RebuidGrid()
    {

        // The child grid object is created only once, but the settings below are copied onto it on
        // every call.
        if(gridScript == null)
        {
            var go = new GameObject("grid");
            go.transform.parent = transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            gridScript = go.AddComponent<UIGrid>();
            gridTrans = gridScript.transform;

            if(CenterOnChild)
            {
                go.AddComponent<UICenterOnChild>();
            }
        }

        gridScript.maxPerLine = maxPerLine;
        gridScript.arrangement = arrangement;
        gridScript.cellWidth = cellWidth;
        gridScript.cellHeight = cellHeight;

        if(!bSubGrid)
        {
            if(draggablePanelScript == null)
            {
                draggablePanelScript = gameObject.AddComponent<UIDraggablePanel>();
            }
            // Drag is limited to the arrangement's axis, and the panel stays disabled until
            // CheckIfDragable finds the content too large.
            draggablePanelScript.scale = arrangement == UIGrid.Arrangement.Horizontal ? new Vector3(1, 0, 0) : new Vector3(0, 1, 0);
            draggablePanelScript.disableDragIfFits = true;
            draggablePanelScript.enabled = false;
        }

        // RePosition and the equal-count path of RefreshItemsByData restore this position, so it
        // is captured after setup.
        _originalPos = this.transform.localPosition;
    }

    public void RefreshItemsByData(List<ItemDataBase> data, bool bRecordLastPos = false)
    {
        if (bRecordLastPos)
        {
            //让当前grid移动，这样显示出来就跟原来位置相同, 以实现替换过程中，grid的位置不变
            _currentMomentum = this.transform.localPosition - _originalPos;
        }
        else
        {
            _currentMomentum = Vector3.zero;
        }

        // Sub-grids refreshed inside FillDataByItemData add themselves back to this list, so it is
        // emptied first.
        subGridList.Clear();

        // An empty list hides every button but leaves _dataNumber and the layout unchanged.
        if (data.Count == 0)
        {
            for (int i = 0; i < _buttons.Count; i++)
            {
                _buttons[i].DeActive();
            }
            return;
        }

        if (maxLine > 0)
        {
            // Ceiling division: 10 items with maxLine 3 give 3 + 1 = 4 items per line.
            gridScript.maxPerLine = data.Count / maxLine + (data.Count % maxLine > 0 ? 1 : 0);
        }

        //生成物品
        EnsureCapacity(data.Count);

        //填充数据
        FillDataByItemData(data);

        // A parent lays out its sub-grids after filling, starting from each one's
        // subGridOriginalPos.
        if (!bSubGrid)
        {
            for (var i = 0; i < subGridList.Count; i++)
            {
                var g = subGridList[i];
                if (g != null)
                {
                    g.transform.localPosition = g.subGridOriginalPos;
                    g.Init();
                    g.RePosition();
                    g.CheckIfDragable();
                }
            }
        }
        else if (parentGrid != null)
        {
            parentGrid.subGridList.Add(this);
        }

        // A changed count triggers a full measure and layout, while the same count keeps the cell
        // sizes and only re-anchors the clip range to the current content bounds.
        if (_dataNumber != data.Count)
        {
            RePosition();
            CheckIfDragable();
        }
        else
        {
            transform.localPosition = _originalPos;
            gridScript.Reposition();

            if (_isDragable && panelScript != null && draggablePanelScript != null)
            {
                //renew clip range.
                var bbox = draggablePanelScript.bounds;
                var halfW = _clipRangeW * 0.5f;
                var halfH = _clipRangeH * 0.5f;

                var x = bbox.min.x + halfW;
                var y = -halfH;
                panelScript.clipRange = new Vector4(x, y, _clipRangeW, _clipRangeH);
                draggablePanelScript.ResetPosition();
            }
            _needReset = true;
        }
        _dataNumber = data.Count;
    }

    /// <summary>
    /// The button is destroyed, not pooled, so later refreshes create new instances as needed; the
    /// UIGrid layout is redone on its next update, and LateUpdate waits for it.
    /// </summary>
    public void RemoveItem(int idx)
    {
        if(idx < 0 || idx >= _buttons.Count)
            return;

        _dataNumber--;

        var item = _buttons[idx];
        _buttons[idx].DeActive();
        _buttons.RemoveAt(idx);
        GameObject.Destroy(item.gameObject);

        if(draggablePanelScript != null)
        {
            draggablePanelScript.DisableSpring();
        }

        gridScript.repositionNow = true;
        _needReset = true;

    }

    public void JumpToItemImmediately(int idx)
    {
        JumpToItem(idx);
    }

    /// <summary>
    /// Moves the item to the viewport's centre along the arrangement's axis only, then clamps to
    /// the content bounds, so items near either end may stop short of the centre.
    /// </summary>
    protected void JumpToItem(int idx)
    {
        if (draggablePanelScript == null)
            return;
        if (idx < 0 || idx >= _buttons.Count)
            return;

        var screenRectDirt = UIManager.Instance.uiCamera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0.0f));
        var newPos1 = _buttons[idx].transform.position;
        if(this.arrangement == UIGrid.Arrangement.Horizontal)
        {
            newPos1.x = screenRectDirt.x;
        }
        else
        {
            newPos1.y = screenRectDirt.y;
        }

        draggablePanelScript.MoveAbsolute(newPos1 - _buttons[idx].transform.position);
        draggablePanelScript.RestrictWithinBounds(true);
    }

    /// <summary>
    /// Example for a horizontal grid with 5 buttons, cellWidth 100, blankSize 4 and no maxPerLine:
    /// the width is 500 + 16 = 516, which exceeds a clipW of 400, so dragging is turned on.
    /// </summary>
    protected void CheckIfDragable()
    {
        if (draggablePanelScript == null)
            return;

        draggablePanelScript.DisableSpring();

        //子grid的dragablePanel不在此设置.
        if (bSubGrid)
            return;

        // Sub-grids return before this, so their drag state is left as it was.
        _isDragable = false;

        int btnCount = ButtonCount();
        _clipRangeW = clipW;
        _clipRangeH = clipH;

        if (arrangement == UIGrid.Arrangement.Horizontal)
        {
            if (clipW > 0)
            {
                var ws = btnCount;
                if( gridScript.maxPerLine > 0 )
                {
                    ws = Mathf.Min(ws, gridScript.maxPerLine);
                }

                var realW = cellWidth * ws + blankSize * (ws - 1);
                if (realW > clipW)
                {
                    _isDragable = true;
                    draggablePanelScript.enabled = true;

                    // The clip size across the drag axis covers maxLine lines and their gaps, or a
                    // single cell when maxLine is unset.
                    if (maxLine > 0)
                    {
                        _clipRangeH = cellHeight * maxLine + blankSize * (maxLine - 1);
                    }
                    else
                    {
                        _clipRangeH = cellHeight;
                    }
                }
            }
        }
        else
        {
            if (clipH > 0)
            {
                var hs = btnCount;
                if( gridScript.maxPerLine > 0 )
                {
                    hs = Mathf.Min(hs, gridScript.maxPerLine);
                }

                var realH = cellHeight * hs + blankSize * (hs - 1);
                if (realH > clipH)
                {
                    _isDragable = true;
                    draggablePanelScript.enabled = true;

                    if (maxLine > 0)
                    {
                        _clipRangeW = cellWidth * maxLine + blankSize * (maxLine - 1);
                    }
                    else
                    {
                        _clipRangeW = cellWidth;
                    }
                }                
            }
        }

        if (panelScript == null)
        {
            panelScript = gameObject.GetComponent<UIPanel>();
        }

        if (_isDragable)
        {
            if (panelScript != null)
            {
                // A soft clip is replaced by a hard clip with zero softness whenever dragging is
                // enabled.
                if (clippingType == UIDrawCall.Clipping.SoftClip)
                {
                    clippingType = UIDrawCall.Clipping.HardClip;
                    panelScript.clipSoftness = Vector2.zero;
                }

                panelScript.clipping = clippingType;

                //clip range
                var bbox = draggablePanelScript.bounds;
                var halfW = _clipRangeW * 0.5f;
                var halfH = _clipRangeH * 0.5f;

                // The clip window's left edge is placed at the content bounds' left edge, and its
                // top edge at y = 0.
                var x = bbox.min.x + halfW;
                var y = -halfH;
                panelScript.clipRange = new Vector4(x, y, _clipRangeW, _clipRangeH);
            }

            //for drag panel.
            for (int i = 0; i < _buttons.Count; i++)
            {
                var go = _buttons[i].gameObject;
                var colliders = go.GetComponentsInChildren<BoxCollider>(true);

                if (colliders == null || colliders.Length == 0)
                {
                    DebugLog.LogWarningFilter(
                        DebugFilter.ui, "ui " + name + " UIDraggablePanel add UIDragPanelContents not found BoxCollider!"
                        );
                    continue;
                }
              
                foreach( var c in colliders )
                {
                    var cp = c.gameObject.GetComponent<UIDragPanelContents>();
                    if (cp == null)
                    {
                        cp = c.gameObject.AddComponent<UIDragPanelContents>();
                    }
                    cp.draggablePanel = draggablePanelScript;
                }
                
            }
            draggablePanelScript.ResetPosition();
            draggablePanelScript.momentumAmount = 105.0f;
        }
        else
        {
            // Content that fits removes clipping and disables dragging.
            if (panelScript != null)
            {
                panelScript.clipping = UIDrawCall.Clipping.None;
            }


            draggablePanelScript.enabled = false;
        }
    }

    /// <summary>
    /// Called after EnsureCapacity, so overrides can index _buttons up to data.Count - 1.
    /// </summary>
    protected virtual void FillDataByItemData(List<ItemDataBase> data)
    {
        
    }

    /// <summary>
    /// Needs draggablePanelScript, which RebuidGrid creates only when bSubGrid is false.
    /// </summary>
    public void SetOnDragFinishCallback(UIDraggablePanel.OnDragFinished onDragFinish)
    {
        draggablePanelScript.onDragFinished = onDragFinish;
    }

    protected void RePosition()
    {
        //必须重置该位置，否则控件会偏
        this.transform.localPosition = _originalPos;

        if (gridScript.transform.GetChildCount() <= 0)
            return;

        // Measures the first child only and assumes every cell has that size; the raw size is kept
        // for the extent maths, while UIGrid is given size plus blankSize as its pitch.
        if(autoCalcCellSize)
        {
            var b = NGUIMath.CalculateRelativeWidgetBounds(gridScript.transform.GetChild(0));
            cellWidth = b.size.x;
            cellHeight = b.size.y;

            gridScript.cellWidth = cellWidth + blankSize;
            gridScript.cellHeight = cellHeight + blankSize;
        }


        int btnCount  = ButtonCount();

        if (arrangement == UIGrid.Arrangement.Horizontal)
        {
            // Columns are the active count capped at maxPerLine, and rows are rounded up: 7
            // buttons with maxPerLine 3 give w = 3 and h = 3.
            var w = btnCount;
            if(gridScript.maxPerLine > 0)
            {
                w = Mathf.Min( w, gridScript.maxPerLine );
            }
            var h = btnCount / w;

            if (btnCount % w > 0)
                h++;

            //算出总长度
            var totalW = cellWidth * w + blankSize * (w - 1);
            var totalH = cellHeight * h + blankSize * (h - 1);

            //算出x偏移
            float x;
            switch (side)
            {
                case Side.BottomLeft:
                case Side.TopLeft:
                case Side.Left:
                    x = 0;
                    break;
                case Side.TopRight:
                case Side.Right:
                case Side.BottomRight:
                    x = -totalW;
                    break;
                case Side.Bottom:
                case Side.Top:
                case Side.Center:
                    // Centring example: cellWidth 100, blankSize 4 and w = 3 give totalW = 308, so
                    // x = -154 + 50 = -104.
                    x = -totalW * 0.5f + cellWidth * 0.5f;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            //算出y偏移
            float y;
            switch (side)
            {
                case Side.TopLeft:
                case Side.TopRight:
                case Side.Top:
                    y = -cellHeight * 0.5f;
                    break;
                case Side.BottomRight:
                case Side.BottomLeft:
                case Side.Bottom:
                    y = cellHeight * 0.5f;
                    break;
                case Side.Center:
                case Side.Left:
                case Side.Right:
                    y = 0;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            gridTrans.localPosition = new Vector3(x, y, -2);
        }
        else
        {
            var h = btnCount;
            if (gridScript.maxPerLine > 0)
            {
                h = Mathf.Min(h, gridScript.maxPerLine);
            }

            // For a vertical grid, h is the number of rows per column, and w is the number of
            // columns rounded up.
            var w = btnCount / h;

            if (btnCount % h > 0)
                w++;

            //算出总长度
            var totalW = cellWidth * w + blankSize * (w - 1);
            var totalH = cellHeight * h + blankSize * (h - 1);

            //算出x偏移
            float x;
            switch (side)
            {
                case Side.BottomLeft:
                case Side.TopLeft:
                case Side.Left:
                    x = cellWidth * 0.5f;
                    break;
                case Side.TopRight:
                case Side.Right:
                case Side.BottomRight:
                    x = -cellWidth * 0.5f;
                    break;
                case Side.Bottom:
                case Side.Top:
                case Side.Center:
                    x = 0;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            //算出y偏移
            float y;
            switch (side)
            {
                case Side.TopLeft:
                case Side.TopRight:
                case Side.Top:
                    y = 0;
                    break;
                case Side.BottomRight:
                case Side.BottomLeft:
                case Side.Bottom:
                    // totalH - cellHeight equals (h - 1) times (cellHeight + blankSize), which
                    // lifts the grid by all but one row.
                    y = totalH - cellHeight;
                    break;
                case Side.Center:
                case Side.Left:
                case Side.Right:
                    y = totalH * 0.5f - cellHeight * 0.5f;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            gridTrans.localPosition = new Vector3(x, y, -2);
        }

        gridScript.Reposition();
        _needReset = true;
    }

    /// <summary>
    /// Waits until UIGrid has cleared repositionNow, so jumps and momentum are applied to final
    /// positions; a pending jump takes priority over the saved momentum.
    /// </summary>
    private void LateUpdate()
    {
        if (_needReset && !gridScript.repositionNow)
        {
            if (_isDragable)
            {
                if (jumpToItemNow >= 0)
                {
                    JumpToItem(jumpToItemNow);
                    jumpToItemNow = -1;
                }
                else if (draggablePanelScript)
                {
                    this.draggablePanelScript.MoveRelative(_currentMomentum);
                    this.draggablePanelScript.RestrictWithinBounds(true);
                }

                // A collider sized to the panel's widgets, with its z centre zeroed, lets drags
                // that start between items move the panel too.
                var boxCol = NGUITools.AddWidgetCollider(gameObject);
                if (boxCol != null)
                {
                    boxCol.center = new Vector3(boxCol.center.x, boxCol.center.y, 0.0f);
                    var cp = gameObject.GetComponent<UIDragPanelContents>();
                    if (cp == null)
                    {
                        cp = gameObject.AddComponent<UIDragPanelContents>();
                    }
                    cp.draggablePanel = draggablePanelScript;
                }
                
            }

            _needReset = false;

            for (int i = 0;i < _buttons.Count;i++)
            {
                if (_buttons[i].gameObject.activeSelf)
                    _buttons[i].Reset();
            }
        }

        // Runs every frame and hides any button at or beyond _dataNumber that has become active
        // again, including after RemoveItem.
        for (int i = _dataNumber; i < _buttons.Count; i++)
        {
            if (_buttons[i].gameObject.activeSelf)
                _buttons[i].DeActive();
        }
    }
    

    //创建足够的物品
    private void EnsureCapacity(int count)
    {
        // Buttons are never destroyed here: with 8 pooled and a count of 5, delta is -3, and
        // buttons 5 to 7 are deactivated.
        if (count < 1)
            return;

        int delta = count - _buttons.Count;
        while (delta > 0)
        {
            CreateNewButton();
            delta--;
        }

        for (int i = 0; i < count; i++)
            _buttons[i].Active();

        if (delta < 0)
        {
            for (int i = count; i < _buttons.Count; i++)
                _buttons[i].DeActive();
        }
    }

    /// <summary>
    /// Counts only active buttons, which can be fewer than the pool size.
    /// </summary>
    private int ButtonCount()
    {
        int count = 0;
        foreach (var button in _buttons)
        {
            if (button.IsActive())
                ++count;
        }
        return count;
    }

    private ItemBase CreateNewButton()
    {
        var go = Instantiate(btnPrefabs) as GameObject;
        var tran = go.transform;
        tran.parent = gridTrans;
        tran.localScale = Vector3.one;
        tran.localPosition = Vector3.zero;

        var panel = go.GetComponent<UIPanel>();
        if (panel != null)
        {
            // The prefab's own UIPanel is removed at once, so the instance is drawn and clipped by
            // this grid's panel.
            DestroyImmediate(panel);
        }

        var item = go.GetComponent<ItemBase>();
        DebugLog.Assert(item != null);
        _buttons.Add(item);



        return item;
    }

    /// <summary>
    /// Returns the live pool, including inactive buttons.
    /// </summary>
    public List<ItemBase> GetItemButtons { get { return _buttons; } }
}
