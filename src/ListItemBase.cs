/*
 * Base class for rows in a ListBase. On an NGUI click it finds the owning ListBase, caches it and
 * reports its uID; the ListBase comes from the assigned field or from a walk up the hierarchy
 * starting at the parent. Subclasses override FillData or FillDataByObject to show their data.
 */
using UnityEngine;
using System;

[AddComponentMenu("UI/Items/ListItemBase")]
public class ListItemBase : ItemBase
{
    public ListBase listBaseScript;

    public int uID
    {
        get;
        set;
    }

    public virtual void FillData(ItemDataBase data)
    {

    }

    public virtual void FillDataByObject(object data)
    {
        // Rows used with ListBase.RefreshItemsByObjects must override this.
        throw new NotImplementedException();
    }

    public virtual ItemDataBase GetData()
    {
        return null;
    }
    
    void OnClick()
    {
        DebugLog.LogWarningFilter(DebugFilter.ui,"ListItemBase OnClick, id:" + uID);
        // A disabled component reports nothing.
        if (enabled) { Send(); }
    }

    private ListBase FindLiseBase(Transform trans)
    {
        ListBase script = trans.gameObject.GetComponent<ListBase>();
        if (script != null)
            return script;
        if (trans.parent != null)
            return FindLiseBase(trans.parent);
        return null;
    }

    private void Send()
    {
        if (listBaseScript == null)
        { 
            //如果item没有挂载listbase，则在父物体里寻找
            listBaseScript = FindLiseBase(transform.parent);
        }

        if (listBaseScript != null)
            listBaseScript.OnGridButtonClicked(uID);
    }

  
}
