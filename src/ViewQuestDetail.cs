/*
 * Popup showing a quest's title, description text and reward list, with an NPC head beside it.
 * Init wires the cancel button and instantiates the head once from GameEventViewManage's prefab.
 * OpenView fills the labels and rewards, and cancel plays the close animation.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("UI/Views/ViewQuestDetail")]
class ViewQuestDetail : ViewBase
{
    public UILabel DetailTitle;
    public UILabel DetailDesc;
    public PanelQuestRewards RewardList;
    public ItemButton BtnCancel;

    public Transform NpcRoot;
    protected Transform Npc = null;


    protected UITable _table = null;

    public override float ZPos
    {
        get { return -100; }
    } 


    protected override void Init()
    {
        base.Init();
        BtnCancel.SetBtnCallback(0, CloseView);

        var mgr = GameEventViewManage.Instance;
        // The Npc check keeps repeated Init calls from adding a second head.
        if (Npc == null && mgr != null)
        {
            GameObject npcInst = (GameObject)GameObject.Instantiate(mgr.WomenHeadPrefab);
            if (npcInst != null)
            {
                Npc = npcInst.transform;
                Npc.transform.parent = NpcRoot;
                Npc.localPosition = Vector3.zero;
                Npc.localScale = new Vector3(0.75f, 0.75f, 1);
            }
        }
    }


    public void  OpenView(string title, string desc, List<ItemDataBase> rewards)
    {
        ActiveAnim(false);
        DetailTitle.text = title;
        DetailDesc.text = desc;
        // The UITable on the description's parent is looked up once and added if absent. It is
        // repositioned on every open so the layout follows the new text.
        if (_table == null)
        {
            _table = DetailDesc.transform.parent.gameObject.GetComponent<UITable>();
            if (_table == null)
            {
                _table = DetailDesc.transform.parent.gameObject.AddComponent<UITable>();
            }
        }
        _table.repositionNow = true;
        RewardList.RefreshItemsByData(rewards, false);
        NGUITools.AddWidgetCollider(DetailDesc.gameObject);
    }

    protected override void CloseView(int idx)
    {
        DeActiveAnim();
    }
	
}
