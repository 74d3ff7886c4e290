using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The map editor's list of map files; each row is a button with the file name that calls back
/// with its index.
/// </summary>
[AddComponentMenu("UI/Panels/EditorPanelFileList")]
class EditorPanelFileList : PanelGrid
{
    protected override void FillDataByItemData(List<ItemDataBase> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            ItemButton button = _buttons[i] as ItemButton;
            EditorItemListButtonData info = data[i] as EditorItemListButtonData;
            if (button == null || info == null)
            {
                continue;
            }
            button.SetLabelText(info.txt);
            button.SetBtnCallback(info.idx, info.del);
        }
    }
}
