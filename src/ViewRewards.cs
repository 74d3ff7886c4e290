/*
 * Shows a quest reward popup with a title, a description, a reward item list, a decorative NPC
 * head and an optional sound and particle effect. Init wires the cancel button to close the view,
 * registers a tip event on that button and spawns the NPC head from a prefab. OpenView fills the
 * texts, makes sure the content's parent has a UITable to lay it out again, and fills the reward
 * panel. CloseView hides the view and stops and clears the star particles so the next opening
 * starts fresh.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 任务奖励界面
/// </summary>
[AddComponentMenu("UI/Views/ViewRewards")]
class ViewRewards : ViewBase
{
    public UILabel Title;
    public UILabel Content;
    public PanelQuestRewards RewardList;

    public ItemButton BtnCancel;

    public ParticleSystem Star1;
    public Transform EffectRoot;

    public UIDraggablePanel DragPanel;

    public Transform NpcRoot;
    protected Transform Npc;

    protected UITable _table;

    public override float ZPos
    {
        get
        {
            return -100f;
        }
    }

    protected override void Init()
    {
        base.Init();

        BtnCancel.SetBtnCallback(0, CloseView);

        RegiestTipEvent();

        var manage = GameEventViewManage.Instance;
        // Checking Npc first means a repeated Init reuses the head instead of spawning a second
        // one; without the event view manager no head is created.
        if (Npc == null && manage != null)
        {
            GameObject npc = Instantiate(manage.WomenHeadPrefab) as GameObject;
            if (npc != null)
            {
                Npc = npc.transform;
                Npc.transform.parent = NpcRoot;
                Npc.localPosition = Vector3.zero;
                // The head is placed at the root's origin and shrunk to three quarters in x and y,
                // with depth scale kept at 1.
                Npc.localScale = new Vector3(0.75f, 0.75f, 1);
            }
        }
    }

    public void OpenView(string title, string desc, List<ItemDataBase> rewards, bool playSoundAndEffect = true)
    {
        ActiveAnim(false);

        //标题
        Title.text = title;
        //内容
        Content.text = desc;
        if (_table == null)
        {
            // Reuses a UITable already on the content's parent or adds one. repositionNow then
            // makes it lay out the children again after the description text changes height.
            _table = Content.transform.parent.gameObject.GetComponent<UITable>() ?? Content.transform.parent.gameObject.AddComponent<UITable>();
        }
        _table.repositionNow = true;

        RewardList.RefreshItemsByData(rewards, false);

        if (playSoundAndEffect)
        {
            AudioManager.Instance.PlayClip("sfx_hero_lvlup",
                                           AudioManager.AudioType.sfx);
            EffectRoot.gameObject.SetActive(true);
            Star1.Play(true);
        }
        else
        {
            EffectRoot.gameObject.SetActive(false);
        }

        // Gives the content label a collider sized to its widget so it can receive touch input.
        NGUITools.AddWidgetCollider(Content.gameObject);
    }

    protected override void CloseView(int idx)
    {
        DeActiveAnim();
        // Passing true stops and clears the child particle systems as well.
        Star1.Stop(true);
        Star1.Clear(true);
    }

    private void RegiestTipEvent()
    {
        // Reuses an EventButton already on the cancel button and adds one only if none exists.
        var eventButton = BtnCancel.GetComponent<EventButton>();
        if (eventButton == null)
        {
            eventButton = BtnCancel.gameObject.AddComponent<EventButton>();
        }
        eventButton.RegiestTipEvent(AutoGenerate.Type.TipButtonType.BtnQuestReceiveOK);
    }
}
