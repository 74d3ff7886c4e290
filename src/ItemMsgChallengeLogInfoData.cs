/*
 * Row data pairing an arena challenge log with the panel that lists it.
 */
using UnityEngine;

class ItemMsgChallengeLogInfoData : ItemDataBase
{
    public ChallengeReportLog log;
    public PanelMsgChallengeLogInfo parentGrid;
}
