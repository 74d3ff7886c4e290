/*
 * Summarizes attacks against the player that have not been read yet: a loot list, a challenge
 * list, and the total fame lost in the listed challenges. Each list looks only at the five newest
 * logs of its kind. Init spawns the NPC head once under NpcRoot and binds OK to the closing
 * animation. RefreshView rebuilds both lists and shows or hides the separator and fame rows.
 * LateUpdate asks the table to lay out again every frame, so rows that are shown or hidden stay
 * packed.
 */
using System.Collections.Generic;
using Message;
using UnityEngine;

[AddComponentMenu("UI/Views/ViewEnemyRaid")]
class ViewEnemyRaid : ViewBase
{
    public ItemButton btnOk;
    public PanelEnemyRaidList lootList;
    public PanelEnemyRaidList challengeList;
    public UILabel FameLost;
    public Transform FameLoseRoot;
    public UITable tableRoot;
    public Transform lineRoot;
    //  npc
    public Transform NpcRoot;
    /// <summary>
    /// The null check in Init keeps this to a single head instance.
    /// </summary>
    protected Transform Npc = null;

    private List<BattleReportLog> _battleLogs;
    private List<ChallengeReportLog> _challengeLogs;
    /// <summary>
    /// Static counter that RefreshView resets to 0.
    /// </summary>
    public static int newChallengeLog = 0;

    protected override void Init()
    {
        base.Init();
        GameEventViewManage eventViewManage = GameEventViewManage.Instance;
        if( Npc == null && eventViewManage != null )
        {
            // The head is created only when GameEventViewManage exists and instantiation returns a
            // GameObject.
            GameObject headObj = Instantiate( eventViewManage.WomenHeadPrefab ) as GameObject;
            if( headObj != null )
            {
                Npc = headObj.transform;
                Npc.transform.parent = NpcRoot;
                Npc.localPosition = Vector3.zero;
                Npc.localScale = new Vector3( 0.75f , 0.75f , 1 );
            }
        }
        btnOk.SetBtnCallback( 0 , OnOK );
    }

    private void OnOK( int idx )
    {
        DeActiveAnim();
    }


    public void OpenView()
    {
        ActiveAnim( false , false , false );
        
    }

    public override void RefreshView()
    {
        base.RefreshView();

        newChallengeLog = 0;
        _battleLogs = BattleLogManager.Instance.GetBattleReportLogs();
        List<ItemDataBase> datas = new List<ItemDataBase>();        
        // i walks from the newest log backward, and j caps the walk at five logs (4 down to 0).
        // Read logs still use up a slot. For example, with 8 logs indexes 7 to 3 are checked, and
        // if index 5 is read only four rows appear.
        for( int i = _battleLogs.Count - 1 , j = 4 ; i >= 0 && j >= 0 ; i-- , j-- )
        {
            BattleReportLog l = _battleLogs[ i ];
            if( !l.bRead )
            {
                ItemEnemyRaidData it = new ItemEnemyRaidData();
                it.enemyName = TitleManager.FillPlayerNameWithTitle( l.attackerName , l.attackerTitle, TitleManager.FillStyle.OneLineWithAngleBrackets );
                it.raidTime = l.attackTime;
                it.enemyGroupIcon = l.attackerChallengeSectionType.ToString();
                datas.Add( it );
            }
        }
        if( datas.Count > 0 )
        {
            lootList.gameObject.SetActive( true );
            lootList.RefreshItemsByData( datas , false );
        }
        else
        {
            lootList.gameObject.SetActive( false );
        }

        _challengeLogs = BattleLogManager.Instance.GetChallengeReportLogs();
        List<ItemDataBase> challengeDatas = new List<ItemDataBase>();
        int fameLoss = 0;
        for( int i = _challengeLogs.Count - 1 , j = 4 ; i >= 0 && j >= 0 ; i-- , j-- )
        {
            ChallengeReportLog l = _challengeLogs[ i ];
            // A challenge is also listed when its battle log is still unread in ViewBattleLog,
            // even if the report itself is marked read.
            if( !l.bRead || ViewBattleLog.IsBattleLogUnread( l.battleId ) )
            {
                ItemEnemyRaidData it = new ItemEnemyRaidData();
                it.enemyName = TitleManager.FillPlayerNameWithTitle( l.attackerName , l.attackerTitle , TitleManager.FillStyle.OneLineWithAngleBrackets);
                it.raidTime = l.attackTime;
                it.enemyGroupIcon = l.attackerChallengeSectionType.ToString();
                // Fame is summed only over the listed entries.
                fameLoss += l.report.Defender_Fame;
                challengeDatas.Add( it );
            }
        }
        if( challengeDatas.Count > 0 )
        {
            challengeList.gameObject.SetActive( true );
            challengeList.RefreshItemsByData( challengeDatas , false );
        }
        else
        {
        	challengeList.gameObject.SetActive( false );
        }
        // The separator line appears only when both lists have rows.
        lineRoot.gameObject.SetActive( datas.Count > 0 && challengeDatas.Count > 0 );

        if( challengeDatas.Count > 0 )
        {
            FameLoseRoot.gameObject.SetActive( true );
            // Appending string.Empty converts the integer total to label text.
            FameLost.text = fameLoss + string.Empty;
        }
        else
        {
            FameLoseRoot.gameObject.SetActive( false );
        }
    }

    protected void LateUpdate()
    {
        // Setting this every frame makes the table re-layout continuously, so rows toggled in
        // RefreshView close up.
        tableRoot.repositionNow = true;
    }
}
