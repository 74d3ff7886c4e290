/*
 * Editor windows for map files and building placement. The open and save windows list the .txt
 * files in a folder under Application.dataPath/Resources and let a file be picked by name. Opening
 * rebuilds the player's buildings and sundries from the file; saving calls Flush2File on a new
 * BuildingMap. Both then return to EditorViewInterface. The store window lists building sort
 * categories plus an extra "Sundry" entry and passes the chosen value to EditorViewStoreBuilding,
 * which lists either every obstacle type or the buildings of that category.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

class EditorViewOpenWindow : ViewBase
{
    public UILabel fileName;
    public UILabel filePath;
    public ItemButton btnOpen;
    public EditorPanelFileList fileList;

    private string _fileName;
    private string _filePath;

    private readonly List<ItemDataBase> _datas = new List<ItemDataBase>();

    protected override void Init()
    {
        base.Init();

        btnOpen.SetBtnCallback(0, OnOpen);

        filePath.text = "MapData"; 
        // The folder shown, until a path is submitted.
        _filePath = Application.dataPath + "/Resources/" + filePath.text;
    }

    /// <summary>
    /// Clears the list first so stale entries vanish; a missing folder gives an empty list. The
    /// last character of the label text is dropped before the folder path is built.
    /// </summary>
    void OnSubmit()
    {
        _datas.Clear();

        _filePath = Application.dataPath + "/Resources/" + filePath.text.Substring(0, filePath.text.Length - 1);
        if (Directory.Exists(_filePath))
        {
            var fileNames = Directory.GetFiles(_filePath, "*.txt");
            if (fileNames.Length > 0)
            {
                for (var i = 0; i < fileNames.Length; i++)
                {
                    var btnData = new EditorItemListButtonData();
                    // idx equals the entry's position in _datas, which OnSelFile uses to look the
                    // name back up.
                    btnData.idx = i;
                    var fileName = fileNames[i];
                    // The name after the last separator, whichever the machine uses.
                    int head = fileName.LastIndexOfAny(new[] { '\\', '/' }) + 1;
                    if (head < 0)
                    {
                        head = 0;
                    }
                    btnData.txt = fileName.Substring(head);
                    btnData.del = OnSelFile;
                    _datas.Add(btnData);
                }
            }
        }

        fileList.RefreshItemsByData(_datas, false);
    }

    void OnClose(int idx)
    {
        UIManager.Instance.EnterView(typeof(EditorViewInterface));
    }

    /// <summary>
    /// Existing player buildings are removed before the records are replayed, so a loaded map
    /// replaces the current one instead of merging with it. A record whose building fails to build
    /// is skipped.
    /// </summary>
    void OnOpen(int idx)
    {
        _fileName = _filePath + "/" + fileName.text;

        var map = new BuildingMap();
        var buildingRecords = map.Load(_fileName);

        Level.Instance.PlayerRole.RemoveAllBuilding();
        foreach (var record in buildingRecords)
        {
            Message.RecordBuildingInfoMacro tmpRecord;
            Message.RecordResourceProducingMacro resRecord; 

            // Each record yields the building info used to build it and the resource-producing
            // data read back into it afterwards.
            record.FillRecord(out tmpRecord, out resRecord);

            var createdBuilding = Level.Instance.gameScene.BuildABuilding(tmpRecord);
            if (createdBuilding != null)
            {
                createdBuilding.ReadFuncRecord(resRecord);
                // The source record stays attached to the created building.
                createdBuilding.buildingRecord = record;
            }
        }

        // Sundries are cleared in every scene but recreated only when the scene is a SceneEdit,
        // since creation needs its TileMap.
        Level.Instance.PlayerRole.SundriesManager.Clean();

        var sceneEdit = Level.Instance.gameScene as SceneEdit;
        if (sceneEdit)
        {
            foreach (var record in map.sundryRecords)
            {
                Level.Instance.PlayerRole.SundriesManager.CreateSundry(Level.Instance.PlayerRole,
                    sceneEdit.TileMap, record.position, record.type);
            }
        }

        UIManager.Instance.EnterView(typeof(EditorViewInterface));
    }

    void OnSelFile(int idx)
    {
        fileName.text = (_datas[idx] as EditorItemListButtonData).txt;
        _fileName = _filePath + "/" + fileName.text;
    }
}

class EditorViewSaveWindow : ViewBase
{
    public UILabel fileName;
    public UILabel filePath;
    public ItemButton btnSave;
    public EditorPanelFileList fileList;
    private string _filePath;
    private string _fileName;
    private readonly List<ItemDataBase> _datas = new List<ItemDataBase>();

    protected override void Init()
    {
        base.Init();

        btnSave.SetBtnCallback(0, OnSave);

        filePath.text = "MapData"; 
        // The folder shown, until a path is submitted.
        _filePath = Application.dataPath + "/Resources/" + filePath.text;
    }

    void OnSubmit()
    {
        _datas.Clear();

        _filePath = Application.dataPath + "/Resources/" + filePath.text.Substring(0, filePath.text.Length - 1);
        if (Directory.Exists(_filePath))
        {
            var fileNames = Directory.GetFiles(_filePath, "*.txt");
            if (fileNames.Length > 0)
            {
                for (var i = 0; i < fileNames.Length; i++)
                {
                    var btnData = new EditorItemListButtonData();
                    btnData.idx = i;
                    var fileName = fileNames[i];
                    int head = fileName.LastIndexOfAny(new[] { '\\', '/' }) + 1;
                    if (head < 0)
                    {
                        head = 0;
                    }
                    btnData.txt = fileName.Substring(head);
                    btnData.del = OnSelFile;
                    _datas.Add(btnData);
                }
            }
        }

        fileList.RefreshItemsByData(_datas, false);
    }

    void OnClose(int idx)
    {
        UIManager.Instance.EnterView(typeof(EditorViewInterface));
    }

    /// <summary>
    /// Creates the folder if it is missing, so writing into a new folder works.
    /// </summary>
    void OnSave(int idx)
    {
        _fileName = _filePath + "/" + fileName.text;
        if (!Directory.Exists(_filePath))
        {
            DebugLog.Log(_filePath);
            Directory.CreateDirectory(_filePath);
        }

        var map = new BuildingMap();
        map.Flush2File(_fileName, true);

        UIManager.Instance.EnterView(typeof(EditorViewInterface));
    }

    /// <summary>
    /// Unlike the open window, this only sets the label; OnSave builds the path from it.
    /// </summary>
    void OnSelFile(int idx)
    {
        fileName.text = (_datas[idx] as EditorItemListButtonData).txt;
    }
}

class EditorViewStore : ViewBase
{
    public PanelStore store;

    protected override void Init()
    {
        base.Init();

        store.delSelStoreType = OnBuilding;
    }

    public override bool IsShowBackground()
    {
        return false;
    }

    public void Open()
    {
        ActiveAnim(true, false, false);
    }

    public override void RefreshView()
    {
        base.RefreshView();

        // Each sort becomes an entry whose icon and name are the enum name and whose storeType is
        // its integer value.
        var buildingSortList = Level.Instance.PlayerRole.GetBuildingSortList();

        var dataList = new List<ItemDataBase>();
        foreach (var buildingSort in buildingSortList)
        {
            var itemData = new ItemStoreMainBtnData();
            itemData.icon = buildingSort.ToString();
            itemData.name = buildingSort.ToString();
            itemData.storeType = (int)buildingSort;
            itemData.delSel = OnBuilding;
            dataList.Add(itemData);
        }

        var defItemData = new ItemStoreMainBtnData();
        defItemData.icon = "Sundry";
        defItemData.name = "Sundry";
        // 100 is the value EditorViewStoreBuilding checks for to list obstacle types instead of
        // buildings.
        defItemData.storeType = 100;
        defItemData.delSel = OnBuilding;
        dataList.Add(defItemData);

        store.RefreshItemsByData(dataList, false);
    }

    /// <summary>
    /// The value handed to the callback becomes the building store's sort; that window opens and
    /// this one closes.
    /// </summary>
    void OnBuilding(int idx)
    {
        var window = UIManager.Instance.GetViewByType(typeof(EditorViewStoreBuilding)) as EditorViewStoreBuilding;
        if (window != null)
        {
            window.SetBuildSort(idx);
            window.Open();
        }

        DeActiveAnim();
    }
}

class EditorViewStoreBuilding : ViewBase
{
    public EditorPanelBuildingStore buildingStore;
    private int _buildingSort;
    private readonly List<AutoGenerate.Data.BuildingDefines> _buildingDefineList = new List<AutoGenerate.Data.BuildingDefines>();
    private readonly List<ItemDataBase> _dataList = new List<ItemDataBase>(); 

    protected override void Init()
    {
        base.Init();

        buildingStore.delOnBuild = OnBuild;
    }

    public override bool IsShowBackground()
    {
        return false;
    }

    public void Open()
    {
        ActiveAnim(true, false, false);
    }

    public override void RefreshView()
    {
        base.RefreshView();

        _dataList.Clear();

        // Each obstacle type gets count 1 and limit 2. Each building gets the role's current
        // count, with the limit one above it.
        if (_buildingSort == 100)
        {
            foreach (AutoGenerate.Type.ObstacleType t in System.Enum.GetValues(typeof(AutoGenerate.Type.ObstacleType)))
            {
                var itemData = new ItemBuildingData();
                itemData.lableText = t.ToString();
                itemData.type = (int) t;
                itemData.buildingNum = 1;
                itemData.limitNum = itemData.buildingNum + 1;
                _dataList.Add(itemData);
            }
        }
        else
        {
            // The role refills the reused define list for this sort before it is read.
            Level.Instance.PlayerRole.GetBuildingDefineListBySortType(_buildingSort, _buildingDefineList);

            foreach (var define in _buildingDefineList)
            {
                var type = define.BuildingType;
                var itemData = new ItemBuildingData();
                itemData.lableText = type.ToString();
                itemData.type = (int) type;
                itemData.buildingNum = Level.Instance.PlayerRole.GetBuildingNumber(itemData.type);
                itemData.limitNum = itemData.buildingNum + 1;
                _dataList.Add(itemData);
            }
        }

        // The panel gets the sort before its items are refreshed.
        buildingStore.buildSort = _buildingSort;
        buildingStore.RefreshItemsByData(_dataList, false);
    }

    public void SetBuildSort(int sort)
    {
        _buildingSort = sort;
    }

    void OnBuild()
    {
        UIManager.Instance.GotoView(typeof(EditorViewInterface), false);
    }
}
