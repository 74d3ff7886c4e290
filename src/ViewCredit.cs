/*
 * Runs an endless credits scroll. Each item is an instance of the CreditItem prefab holding the
 * localized credits text, parented to TablePanel and placed below the previous item. OpenView
 * clears old items and spawns the first one, and Update moves every child upward each frame unless
 * isPress or isMoving is set. Whenever the newest label rises above local y -500 another is
 * appended, and once more than eight are queued the oldest is destroyed, so at most nine labels
 * exist at once. MoveDelta applies an outside drag with the same spawning rule; both it and Update
 * read _lastLabel, so OpenView must run first.
 */
using UnityEngine;
using System.Collections.Generic;


[AddComponentMenu("UI/Views/ViewCredit")]
class ViewCredit : ViewBase
{
    public UITable TablePanel = null;
    public ItemButton WeiboButton;

    public UILabel LabelVersion;
    /// <summary>
    /// Newest spawned label. GetComponentWithItem places the next label beneath it, and both scroll
    /// paths watch its y to decide when to spawn.
    /// </summary>
    private UILabel _lastLabel = null;

    /// <summary>
    /// Lazily created by Labels and kept in spawn order, so Dequeue always removes the oldest,
    /// topmost label.
    /// </summary>
    private Queue<UILabel> _labels = null;
    public Queue<UILabel> Labels
    {
        get { return _labels ?? (_labels = new Queue<UILabel>()); }
    }

    /// <summary>
    /// Set from outside. While either flag is true, Update skips its automatic scroll and spawning.
    /// </summary>
    public bool isPress = false;
    public bool isMoving = false;

    /// <summary>
    /// Incremented before use, so the first item after OpenView is named "Item101".
    /// </summary>
    private int _itemIndex = 100;
    /// <summary>
    /// Multiplied by Time.deltaTime in Update, so the scroll moves per second rather than per
    /// frame.
    /// </summary>
    private float _speed = 0.18f;

    protected override void Init()
    {
        base.Init();
        WeiboButton.SetBtnCallback( 0 , OnWeiboButtonClick );
    }

    protected override bool EnableShowHideAnimation
    {
        get { return true; }
    }

    public override float ZPos
    {
        get { return -80; }
    }

    /// <summary>
    /// on Weibo button clicked;
    /// </summary>
    /// <param name="idx"></param>
    public void OnWeiboButtonClick( int idx )
    {
        // With the HeFeng event menu tag the button does nothing.
        if( ConfigManager.Instance.EventMenuVersionTag == ConfigManager.EventMenuVersion.HeFeng )
        {
            return;
        }
        // The jp version builds a feedback URL from the player id and nickname; every other
        // version opens a fixed page.
        string url = ConfigManager.SpecialVersionType == ConfigManager.VersionType.jp
                             ? UtilityEx.GetURLForFeedback( MapDataCollection.PlayerId , Level.Instance.PlayerRole.NickName )
                             : "http://e.weibo.com/example_studio";
        Application.OpenURL( url );
    }
    public void OpenView()
    {
        ActiveAnim( true , false , false );
        // Clearing both flags lets Update resume automatic scrolling.
        isPress = false;
        isMoving = false;
        base.Active(true);
        // Clearing first leaves _lastLabel null, so the label spawned next stays at local y 0 as
        // the head of a new column.
        RemoveItems();
        _itemIndex = 100;
        var label = GetComponentWithItem();

        Labels.Enqueue( label );
        // The current platform decides whether the button is visible.
        WeiboButton.gameObject.SetActive( PlatformManager.Instance.GetCurrentPlatform().ShowWeibo() );

        if( LabelVersion != null )
        {
            LabelVersion.text = ConfigManager.VersionNumber;
        }
    }

    public void MoveDelta( float y )
    {
        isMoving = true;
        foreach( Transform child in TablePanel.transform )
        {
            // The drag amount is scaled by 0.1 and by frame time; for example, y = 100 at
            // deltaTime 0.02 moves each child 0.2 units up.
            child.transform.Translate( Vector3.up * y * 0.1f * Time.deltaTime );
        }
        if( _lastLabel.transform.localPosition.y > -500f )
        {
            UILabel label = GetComponentWithItem();
            if( Labels.Count > 8 )
            {
                UILabel oldLabel = Labels.Dequeue();
                oldLabel.transform.parent = null;
                Destroy( oldLabel.gameObject );
            }
            Labels.Enqueue( label );
            // Labels spawned during a drag are activated explicitly here; the Update path does not
            // do this.
            label.gameObject.SetActive( true );
        }
        isMoving = false;
    }

    void Update()
    {
        if( !isPress && !isMoving )
        {
            foreach( Transform child in TablePanel.transform )
            {
                // Snaps x back to 0 before moving, which undoes any sideways offset left by
                // dragging.
                child.transform.localPosition = new Vector3( 0f ,
                                                              child.transform.localPosition.y ,
                                                              child.transform.localPosition.z );
                child.transform.Translate( Vector3.up * _speed * Time.deltaTime );
            }
            // The column is extended only once the lowest label has scrolled up past -500, so new
            // labels keep appearing just below the visible area.
            if( _lastLabel.transform.localPosition.y > -500f )
            {
                UILabel label = GetComponentWithItem();
                if( Labels.Count > 8 )
                {
                    UILabel oldLabel = Labels.Dequeue();
                    oldLabel.transform.parent = null;
                    Destroy( oldLabel.gameObject );
                }
                Labels.Enqueue( label );
            }
        }
    }

    UILabel GetComponentWithItem()
    {
        GameObject gameObject =
                Instantiate( Resources.Load( "ui/option/CreditItem" ) ) as GameObject;
        // The index is pre-incremented, so each spawned object gets a unique, increasing name.
        gameObject.name = "Item" + ( _itemIndex += 1 );
        gameObject.transform.parent = TablePanel.transform;
        // The scale of 22 is the factor used below to turn collider height into spacing.
        gameObject.transform.localScale = new Vector3( 22 , 22 , 0 );
        gameObject.transform.localPosition = new Vector3( 0f , 0 , -2 );
        UILabel label = gameObject.GetComponent<UILabel>();
        label.text = Localization.instance.Get( "CREDIT_TXT" );

        // Adding the collider gives a size that matches the label text, which is used for spacing.
        BoxCollider collider = NGUITools.AddWidgetCollider( gameObject.gameObject );
        if( _lastLabel != null )
        {
            // The label sits one scaled text height plus 100 below the previous one; for example,
            // previous y -300 and collider height 5 give -300 - 110 - 100 = -510.
            gameObject.transform.localPosition = new Vector3( 0f , _lastLabel.transform.localPosition.y - collider.size.y * 22 - 100 , -2 );
        }
        _lastLabel = label;

        return label;
    }

    private void RemoveItems()
    {
        _lastLabel = null;
        Labels.Clear();
        // Repeats the pass until TablePanel has no children left.
        while( TablePanel.transform.childCount > 0 )
        {
            foreach( Transform child in TablePanel.transform )
            {
                child.parent = null;
                Destroy( child.gameObject );
            }
        }
    }
}
