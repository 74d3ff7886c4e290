using UnityEngine;

/// <summary>
/// Main view of the map editor: opens the building store and the open and save dialogs, and edits
/// the record of a building picked with Ctrl (its level) or Alt (its level, gold and mana).
/// </summary>
[AddComponentMenu("UI/Views/EditorViewInterface")]
class EditorViewInterface : ViewBase
{
    public ItemButton btnStore;
    public ItemButton btnOpen;
    public ItemButton btnSave;
    public GameObject buildingProperty;
    public UILabel labelBuilding;
    public UIInput inputLevel;
    public UIInput inputGold;
    public UIInput inputMana;
    public ItemButton btnApply;

    private BuildingRecord _editRecord;

    protected override void Init()
    {
        base.Init();

        btnStore.SetBtnCallback(0, OnStore);
        btnOpen.SetBtnCallback(0, OnOpen);
        btnSave.SetBtnCallback(0, OnSave);
        btnApply.SetBtnCallback(0, OnApply);
    }

    public override bool IsMain()
    {
        return true;
    }

    public override bool IsShowBackground()
    {
        return false;
    }

    void OnStore(int idx)
    {
        var window = UIManager.Instance.GetViewByType(typeof(EditorViewStore)) as EditorViewStore;
        if (window != null)
        {
            window.Open();
        }
    }

    void OnOpen(int idx)
    {
        UIManager.Instance.EnterView(typeof(EditorViewOpenWindow));
    }

    void OnSave(int idx)
    {
        UIManager.Instance.EnterView(typeof(EditorViewSaveWindow));
    }

    /// <summary>
    /// A building placed by hand may have no record; then there is nothing to edit.
    /// </summary>
    public void OnEditBuildingProperty(BuildingRecord record, bool bEditResource)
    {
        _editRecord = record;
        if (record == null)
        {
            OnHideEditBuildingProperty();
            return;
        }

        buildingProperty.SetActive(true);
        labelBuilding.text = ((AutoGenerate.Type.BuildingType)record.buildingType).ToString();
        inputLevel.text = record.level.ToString();
        inputGold.gameObject.SetActive(bEditResource);
        inputMana.gameObject.SetActive(bEditResource);
        inputGold.text = record.gold.ToString();
        inputMana.text = record.mana.ToString();
    }

    public void OnHideEditBuildingProperty()
    {
        _editRecord = null;
        buildingProperty.SetActive(false);
    }

    /// <summary>
    /// Text that is not a number leaves its field of the record as it was.
    /// </summary>
    void OnApply(int idx)
    {
        if (_editRecord == null)
        {
            return;
        }

        short level;
        if (short.TryParse(inputLevel.text, out level))
        {
            _editRecord.level = level;
        }
        float value;
        if (float.TryParse(inputGold.text, out value))
        {
            _editRecord.gold = value;
        }
        if (float.TryParse(inputMana.text, out value))
        {
            _editRecord.mana = value;
        }
    }
}
