/*
 * Row data pairing a defence battle log with the panel that lists it.
 */
using UnityEngine;

class ItemMsgBattleLogInfoData : ItemDataBase
{
    public BattleReportLog log;
    public PanelMsgBattleLogInfo parentGrid;
}
