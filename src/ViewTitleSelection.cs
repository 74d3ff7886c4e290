/*
 * Shows a popup listing player titles. OpenView activates the view and fills the list, and while
 * the listener is registered an onChangePlayerInfo UI message refills it; other UI messages are
 * ignored.
 */
using AutoGenerate.Type;
using AutoGenerate.Data;
using UnityEngine;
using Message;

[AddComponentMenu("UI/Views/ViewTitleSelection")]
class ViewTitleSelection : ViewBase
{

    public PanelPlayerTitleSelection TitleList;

    public override float ZPos
    {
        get
        {
            return -100;
        }
    }

    protected override void Init()
    {
        base.Init();
    }

    public void OpenView()
    {
        ActiveAnim();
        TitleList.RefreshItemsByData();
    }

    protected override void CloseView(int idx)
    {
        DeActiveAnim();
    }

    protected override void RegisterLister()
    {
        base.RegisterLister();
        // Registered together with the view's other listeners; UnRegisterLister removes the same
        // handler.
        MsgCenter.GUICenter.AddListener(OnUIMsg, MsgInternalDefine.UI);
    }


    private void OnUIMsg(MsgBase msg)
    {

         MsgUI uiMsg = msg as MsgUI;
         if (uiMsg != null)
         {
             switch (uiMsg.msgType)
             {
                 case MsgUIDefine.onChangePlayerInfo:
                     {
                         // Refills the whole list, so changes to the player's info are reflected
                         // while the popup is open.
                         TitleList.RefreshItemsByData();
                         break;
                     }
                 default:
                     break;
             }
         }
    }


    protected override void UnRegisterLister()
    {
        base.UnRegisterLister();
        MsgCenter.GUICenter.RemoveListener(OnUIMsg, MsgInternalDefine.UI);
    }
}
