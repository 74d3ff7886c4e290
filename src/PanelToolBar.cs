/*
 * Builds an NGUI UIGrid child at runtime and fills it with instances of btnPrefabs kept in a pool
 * that only grows. Awake fills the grid with ten numbered buttons as a default. RefreshItemsByData
 * hides every pooled button, grows the pool to the data length, fills and shows the first entries,
 * and then RePosition centres the grid. When autoCalcCellSize is set, the cell size is measured
 * from the first child.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("UI/Panels/PanelToolBar")]
class PanelToolBar : PanelBase
{
    /// <summary>
    /// Used as the cell size; when autoCalcCellSize is true, RePosition overwrites it with the
    /// measured widget bounds.
    /// </summary>
    public float cellWidth;
    public float cellHeight;
    public UIGrid.Arrangement arrangement;
    /// <summary>
    /// The gap between cells: it is added to the grid's cell size and counted between cells when
    /// computing the grid's span.
    /// </summary>
    public float blankSize = 4;
    public bool autoCalcCellSize = true;

    public GameObject btnPrefabs;

    protected UIGrid gridScript;
    protected Transform gridTrans;

    /// <summary>
    /// Buttons are created as needed and never destroyed; surplus ones are hidden.
    /// </summary>
    private readonly List<ItemButton> _buttons = new List<ItemButton>();

	void Awake () 
    {
        // Must run first so that gridTrans exists before CreateNewButton parents new buttons to
        // it.
        Init();
	    var data = new ItemDataBase[10];
        for (int i = 0; i < data.Length; ++i )
        {
            data[i] = new ItemDataBase();
            // Labels run from "1" to "10".
            data[i].lableText = "" + (i + 1);
            data[i].spriteName = "Highlight - Thin";
        }

        RefreshItemsByData(data);
	}

    protected override void Init()
    {
        RebuidGrid();
    }

    /// <summary>
    /// The grid child is created once; arrangement and cell sizes are reapplied on every call, here
    /// without blankSize.
    /// </summary>
    public void RebuidGrid()
    {
        if (gridScript == null)
        {
            var gridObj = new GameObject();
            gridObj.transform.parent = transform;
            gridObj.transform.localPosition = Vector3.zero;
            gridObj.transform.localScale = Vector3.one;
            gridScript = gridObj.AddComponent<UIGrid>();
            gridTrans = gridScript.transform;

        }

        gridScript.arrangement = arrangement;
        gridScript.cellWidth = cellWidth;
        gridScript.cellHeight = cellHeight;
    }

    public void RefreshItemsByData(ItemDataBase[] data)
    {
        for (var i = 0; i < _buttons.Count; i++)
        {
            NGUITools.SetActive(_buttons[i].gameObject, false);
        }

        // Must precede filling because FillDataByItemData indexes _buttons for every data entry.
        EnsureCapacity(data.Length);
        FillDataByItemData(data);

        RePosition();

	}

    private void FillDataByItemData(ItemDataBase[] data)
    {
        for (var i = 0; i < data.Length; i++)
        {
            _buttons[i].SetLabelText(data[i].lableText);
            _buttons[i].SetBackgoundSprite(data[i].spriteName);
            _buttons[i].Active();
        }
    }

    private void RePosition()
    {

        if (gridScript.transform.GetChildCount() <= 0)
        {
            return;           
        }

        // Counts only buttons whose GameObject is active, so the earlier deactivation decides what
        // is laid out.
        var activeCount = _buttons.FindAll(b => b.gameObject.activeSelf).Count;
        if (activeCount <= 0)
        {
            return;
        }

        if (autoCalcCellSize)
        {
            // Measures child 0 of the grid as the size for every cell.
            var bounds = NGUIMath.CalculateRelativeWidgetBounds(gridScript.transform.GetChild(0));

            cellWidth = bounds.size.x;
            cellHeight = bounds.size.y;


            gridScript.cellWidth = cellWidth + blankSize;
            gridScript.cellHeight = cellHeight + blankSize;
        }
        if (arrangement == UIGrid.Arrangement.Horizontal)
        {
                
            // Only active buttons count toward the computed size.
            var perLineCount = activeCount;
            // A maxPerLine of 0 or less leaves the line length equal to the active count, giving a
            // single line.
            if (gridScript.maxPerLine > 0)
            {
                perLineCount = Mathf.Min(perLineCount, gridScript.maxPerLine);
            }

            // Ceiling division: 10 active with maxPerLine 4 gives 10/4 = 2 plus 1 for the
            // remainder, so 3 lines.
            var lineCount = activeCount / perLineCount;

            if (activeCount % perLineCount > 0)
            {
                lineCount ++;
            }

            // The width spans perLineCount columns with gaps only between them; the height does
            // the same for lineCount rows.
            var width = cellWidth * perLineCount + blankSize * (perLineCount - 1);
            var height = cellHeight * lineCount+ blankSize * (lineCount - 1);
            // Shifts the grid left and up by half its size so the cells centre on this
            // transform. With 3 cells of 100 and a gap of 4, the width is 308 and the x offset is
            // -104.
            gridTrans.localPosition = new Vector3(-width * 0.5f + cellWidth * 0.5f, height * 0.5f - cellHeight * 0.5f, 0);
        }
        else
        {
            // In the vertical arrangement a line is a column, so perLineCount sets the height and
            // lineCount sets the width.
            var perLineCount = activeCount;
            if (gridScript.maxPerLine > 0)
            {
                perLineCount = Mathf.Min(perLineCount, gridScript.maxPerLine);
            }

            var lineCount = activeCount / perLineCount;

            if (activeCount % perLineCount > 0)
            {
                lineCount ++;
            }

            var width = cellWidth * lineCount + blankSize*(lineCount - 1);
            var height = cellHeight * perLineCount + blankSize * (perLineCount - 1);
            gridTrans.localPosition = new Vector3(-width * 0.5f + cellWidth * 0.5f, height * 0.5f - cellHeight * 0.5f, 0);
        }
        // Asks UIGrid to lay out its children with the cell sizes set above.
        gridScript.repositionNow = true;
    }

    private void EnsureCapacity(int count)
    {
        // A count of 0 returns early; RefreshItemsByData has already hidden every button.
        if (count < 1)
        {
            return;
        }
        var needCreate = count - _buttons.Count;

        while (needCreate > 0)
        {
            CreateNewButton();
            needCreate--;
        }

        // When the pool is larger than count, buttons from index count onward are deactivated.
        if (needCreate < 0)
        {
            for (var i = count; i < _buttons.Count; i++)
            {
                _buttons[i].DeActive();
            }
        }
    }

    private ItemButton CreateNewButton()
    {
        var go = Instantiate(btnPrefabs) as GameObject;
        var trans = go.transform;
        trans.parent = gridTrans;
        trans.localScale = Vector3.one;
        trans.localPosition = Vector3.zero;
        var script = go.GetComponent<ItemButton>();
        // The prefab must carry an ItemButton, since the script is added to the pool and used
        // without a null check.
        DebugLog.Assert(script != null);
        _buttons.Add(script);

        return script;
    }
}
