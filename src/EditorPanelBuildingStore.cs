using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The map editor's building store: the game's store panel, whose items place a building, or an
/// obstacle when the sort is the editor's obstacle sort (100), at once and free.
/// </summary>
[AddComponentMenu("UI/Panels/EditorPanelBuildingStore")]
class EditorPanelBuildingStore : PanelBuildingStore
{
    public int buildSort;

    /// <summary>
    /// The editor's items carry only type and text, so the store's fields are filled from them
    /// before the store's own buttons show them.
    /// </summary>
    protected override void FillDataByItemData(List<ItemDataBase> datas)
    {
        foreach (ItemDataBase itemData in datas)
        {
            ItemBuildingData data = itemData as ItemBuildingData;
            if (data == null)
            {
                continue;
            }
            data.buildingType = data.type;
            data.buildingName = data.lableText;
            data.icon = data.lableText;
            data.bCanCost = true;
            data.delSelect = OnEditorBuild;
        }
        base.FillDataByItemData(datas);
    }

    void OnEditorBuild(int type)
    {
        if (buildSort == 100)
        {
            SceneEdit sceneEdit = Level.Instance.gameScene as SceneEdit;
            if (sceneEdit != null)
            {
                sceneEdit.BuildASundry(type);
            }
        }
        else
        {
            Level.Instance.gameScene.BuildABuilding(type);
        }

        if (delOnBuild != null)
        {
            delOnBuild();
        }
    }
}
