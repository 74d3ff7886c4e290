/*
 * Player row data: the UID along with the name, level and fame shown.
 */
using UnityEngine;

public class ItemPlayerInfoData : ItemDataBase
{
    public long playerUID;
    public string playerName;
    public int playerLv;
    public int playerFame;
}
