/*
 * Groups the cell data of one bag grid, and its list starts out empty.
 */
using UnityEngine;
using System.Collections.Generic;

class ItemBagGridData : ItemDataBase
{
    public List<ItemDataBase> datas = new List<ItemDataBase>();

    public ItemBagGridData() : base()
    { }
}
