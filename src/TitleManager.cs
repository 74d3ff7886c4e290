using System;
using System.Collections.Generic;
using Message;
using LeLocalization;
using AutoGenerate.Data;
using AutoGenerate.Type;

/************************************************************************/
/* Title system management
/************************************************************************/
public class TitleManager
{
    #region singleton 

    /// <summary>
    /// Created lazily with a double-checked lock; volatile keeps the second null check from seeing
    /// a half-built instance.
    /// </summary>
    private static volatile TitleManager _instance;
    private static readonly object Lock;

    private TitleManager()
    {

    }

    static TitleManager()
    {
        Lock = new Object();
    }

    public static TitleManager Instance
    {
        get
        {
            if (null == _instance)
            {
                lock (Lock)
                {
                    if (null == _instance)
                    {
                        _instance = new TitleManager();
                    }
                }
            }
            return _instance;
        }
    }

    #endregion

    #region fields

    /// <summary>
    /// the id of current title
    /// </summary>
    protected int _currTitleId = 0;

    /// <summary>
    /// the type of current title
    /// </summary>
    protected PlayerTitleType _currTitleType = PlayerTitleType._Default_;

    /// <summary>
    /// the name of current title
    /// </summary>
    protected string _currTitleName = string.Empty;

    /// <summary>
    /// The title id list. a player can own more than one title, this is the list of the titles the player own
    /// </summary>
    protected List<int> _titleList = new List<int>();

    #endregion

    #region public 

    /// <summary>
    /// Inits the Title Manager, should be call in the start of the game
    /// </summary>
    public void Init()
    {
        // Title data only arrives after this listener is registered; calling Init more than once
        // would add it again.
        MsgCenter.NetworkCenter.AddListener(OnResiveNetMsg, MsgInternalDefine.Network);
    }

    /// <summary>
    /// Fills the player name with the title.
    /// </summary>
    /// <returns>The player name with title.</returns>
    /// <param name="originName">Origin name.</param>
    /// <param name="playerTitle">Player title.</param>
    /// <param name="style">the formated string output style</param>
    public static string FillPlayerNameWithTitle(string originName, int playerTitle, FillStyle style)
    {
        // Title ids 0 or below mean "no title" and return the name as it is.
        if (playerTitle <= 0)
        {
            return originName;
        }

        string result = string.Empty;
        PlayerTitleType titleType;
        string titleName;
        string titleColor;
        // An unknown id logs an error and gives an empty name and color, so the result still has
        // empty brackets in it.
        TitleManager.RetrieveTitleInfo(playerTitle, out titleType, out titleName, out titleColor);

        switch (style)
        {
            case FillStyle.OneLineWithAngleBrackets:
                {
                    if (titleType == PlayerTitleType.Prefix)
                    {
                        // [color]...[-] is the rich-text color markup. For example, with color
                        // ff0000, title Ta and name Bob: "[ff0000]<Ta>[-]Bob".
                        result = string.Format("[{0}]<{1}>[-]{2}", titleColor, titleName, originName);
                    }
                    else
                    {
                        result = string.Format("{2}[{0}]<{1}>[-]", titleColor, titleName, originName);
                    }
                }
                break;
            case FillStyle.TwoLineWithBrackets:
                {
                    result = string.Format("{2}\n[{0}]<{1}>[-]", titleColor, titleName, originName);
                }
                break;
            case FillStyle.OnlyTitle:
                {
                    result = string.Format("[{0}]{1}[-]", titleColor, titleName);
                }
                break;
        }


        // A style not handled here returns an empty string.
        return result;
    }

    public enum FillStyle
    {
        /// <summary>
        /// Example: '<Ta>[player]'
        /// </summary>
        OneLineWithAngleBrackets = 0,

        /// <summary>
        /// Example: '[player]
        /// <Ta>'
        /// </summary>
        TwoLineWithBrackets = 1,

        /// <summary>
        /// player's title name is the title, no combind with player's name
        /// </summary>
        OnlyTitle = 2
    }
    /// <summary>
    /// Changes the current title to a new titled with id
    /// </summary>
    /// <param name="id">Identifier.</param>
    public void ChangeCurrentTitle(int id)
    {
        // Asking for the current id again sends nothing. On change, the loading animation plays
        // until the reply comes back and the id updates in OnTitleChangeResult.
        if (id != this.CurrentPlayerTitleId)
        {
            CgSetCurrentTitle titleMsg = new CgSetCurrentTitle(MapDataCollection.PlayerId, id);

            LoadManager.Instance.PlayLoadingAnim();
            MsgTools.Instance.SendMsgAndWaitResponse(titleMsg);
        }
    }

    /// <summary>
    /// Determines whether the player's title is owned by the specified titleId.
    /// </summary>
    /// <returns><c>true</c> if this instance is player owned title the specified titleId; otherwise, <c>false</c>.</returns>
    /// <param name="titleId">Title identifier.</param>
    public bool IsPlayerOwnedTitle(int titleId)
    {
        foreach (int title in this.TitleIdList)
        {
            if (title == titleId)
            {
                return true;
            }
        }

        return false;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the title id list.
    /// </summary>
    /// <value>The title id list.</value>
    public List<int> TitleIdList
    {
        // This is the live list, and it is cleared and refilled by every title info message.
        get
        {
            return _titleList;
        }
    }

    /// <summary>
    /// Gets or sets the current player title id.
    /// </summary>
    /// <value>The current player title.</value>
    public int CurrentPlayerTitleId
    {
        get
        {
            return _currTitleId;
        }
    }

    #endregion

    /// <summary>
    /// Raises the title list message event. This is a net msg response message, called by the Message Sender
    /// </summary>
    /// <param name="info">Info.</param>
    protected void OnTitleListMsg(GcTitleInfo info)
    {

        // The whole list is replaced each time, so an empty or null TitleList leaves the player
        // with no titles.
        if (null != info)
        {
            // update player current title
            _currTitleId = info.CurrentTitle;

            //update title list
            TitleIdList.Clear();
            if (null != info.TitleList && info.TitleList.Length > 0)
            {
                foreach (int title in info.TitleList)
                {
                    TitleIdList.Add(title);
                }
            }

            // sends msg to update the UI
            MsgUI titleMsg = new MsgUI(MsgUIDefine.onChangePlayerInfo);
            MsgCenter.GUICenter.SendMsg(titleMsg);
        }
    }

    /// <summary>
    /// Notifies the change title result from server
    /// </summary>
    /// <param name="result">Result.</param>
    private void OnTitleChangeResult(GcSetCurrentTitleResult result)
    {
        // A failed result leaves the current id as it was, and the UI is not updated.
        if (null != result && result.Result)
        {
            _currTitleId = result.CurrentTitle;

            ViewTitleSelection viewTile = UIManager.Instance.GetViewByType(typeof(ViewTitleSelection)) as ViewTitleSelection;
            if (null != viewTile && viewTile.gameObject.activeSelf)
            {
                viewTile.DeActive();
            }

            // sends msg to update the UI
            MsgUI titleMsg = new MsgUI(MsgUIDefine.onChangePlayerInfo);
            MsgCenter.GUICenter.SendMsg(titleMsg);
        }
    }

    /// <summary>
    /// Retrieves the title name by id.
    /// </summary>
    /// <returns>The title name by title identifier.</returns>
    /// <param name="id">Title identifier.</param>
    public static string GetTitleNameByTitleId(int id)
    {
        PlayerTitleBase titleBase = CharacterDefineData.Instance.Manager.PlayerTitleBaseData.GetPropertyByKeyName(id);

        if (null != titleBase)
        {
            return Dynamic.Get(titleBase.MultiLanguage);
        }

        return string.Empty;
    }

    public static void RetrieveTitleInfo(int Id, out PlayerTitleType type, out string titleName, out string titleColor)
    {

        // Used for any id, including ones the player does not own.
        PlayerTitleBase born = CharacterDefineData.Instance.Manager.PlayerTitleBaseData.GetPropertyByKeyName(Id);

        if (null != born)
        {
            type = born.Type;
            titleName = Dynamic.Get(born.MultiLanguage);
            titleColor = born.TitleColor;
        }
        else
        {
            DebugLog.LogError("the title id can not be found" + Id);
            type = PlayerTitleType._Default_;
            titleName = string.Empty;
            titleColor = string.Empty;
        }
    }

    #region msg
    /// <summary>
    ///  handle on msg response from server
    /// </summary>
    /// <param name="msg">Message.</param>
    private void OnResiveNetMsg(MsgBase msg)
    {
        // Never true inside an instance method.
        if (null == this)
        {
            return;
        }

        // Only net messages of the two title types are handled; anything else is ignored.
        var info = msg.msgBody as AbstractNetMessage;
        if (null == info)
        {
            return;
        }

        switch (info.Type)
        {
            case (MessageType.GC_TITLE_INFO):
                {
                    OnTitleListMsg(info as GcTitleInfo);
                }
                break;
            case (MessageType.GC_SET_CURRENT_TITLE_RESULT):
                {
                    OnTitleChangeResult(info as GcSetCurrentTitleResult);
                }
                break;
            default:
                break;
        }
    }
    #endregion
}
