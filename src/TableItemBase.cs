/*
 * Base row for ItemTable: it holds a UID that also renames the GameObject, and an optional data
 * object that GetData returns; subclasses must override FillData.
 */
using UnityEngine;
using System;

public class TableItemBase : ItemBase
{
    //ListBase 里的子ListItemBase是通过UID 来查找和标识的
    private int _uid = -1;
    protected object dataObject = null;

    public int UID
    {
        get { return _uid; }
        set
        {
            _uid = value;
            // The UID is zero-padded to four digits, so UID 3 names the object item_0003 and -1
            // gives item_-0001.
            gameObject.name = "item_" + _uid.ToString("0000");
        }
    }
    /// <summary>
    /// 填充数据
    /// </summary>
    /// <param name="data"></param>
    public virtual void FillData(ITableItemData data)
    {
        throw new NotImplementedException();
    }
    
    /// <summary>
    /// 获取数据
    /// </summary>
    /// <returns></returns>
    public virtual object GetData()
    {
        return dataObject;
    }
}
