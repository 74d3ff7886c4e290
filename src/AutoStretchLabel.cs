using UnityEngine;


/// <summary>
/// Label that tweens out by StretchDistance, holds for KeepTime, and tweens back to OriginPosition.
/// </summary>
public class AutoStretchLabel : ItemBase 
{
    public enum Direction
    {
        Vertical = 0,
        Horizonal = 1
    }

    public GameObject TranslateRoot;
    //UILabel component to draw content
    public UILabel DispContent;
    //localposition don't change state
    public Vector3 OriginPosition;
    //state type
    public enum StretchState
    {
        None = 0,
        StretchOut = 1,
        Keep = 2,
        DrawBack = 3
    };
    //distance between stretch out and back, localposition in both state
    public float StretchDistance;
    //whether DrawBack automatic after show. If false, you need call DrawBack manually
    public bool AutoDrawBack = true;
    public bool AutoDisableGameObjectTweenFinished = true;

    //time between move out and move back
    public float KeepTime = 3;
    //time spend from origin state to stretch out state
    public float StretchOutTime = 0.6f;
    //time spend from stretch out state to origin state
    public float DrawBackTime = 0.2f;
    //which direction to move
    public AutoStretchLabel.Direction StretchDir = AutoStretchLabel.Direction.Horizonal;

    //curent state
    protected StretchState mState = StretchState.None;
    //whether stretch out done
    protected bool mIsOutTweenStart = false;
    //whether stretch back done
    protected bool mIsBackTweenStart = false;
    //start showing time
    protected float mStartKeepTime = 0;

    // stretch out 
    public void StretchOut(string content)
    {
        if (DispContent != null)
        {
            DispContent.text = content;
        }
       
        // The tween always starts from OriginPosition, so calling again during a hold restarts
        // from the origin.
        mState = StretchState.StretchOut;

        if(TranslateRoot == null)
        {
            TranslateRoot = gameObject;
        }

        TweenPosition _out = UITweener.Begin<TweenPosition>(TranslateRoot, StretchOutTime);
        _out.from = OriginPosition;
        Vector3 v_to = new Vector3();
        // Only one axis moves, e.g. Horizonal with distance 200 from (0,0,0) goes to (200,0,0).
        v_to.x = OriginPosition.x + ((StretchDir == Direction.Horizonal) ? StretchDistance : 0);
        v_to.y = OriginPosition.y + ((StretchDir == Direction.Vertical) ? StretchDistance : 0);
        v_to.z = OriginPosition.z;
        _out.to = v_to;
        _out.style = UITweener.Style.Once;
        _out.onFinished = OnTweenOutFinished;
        _out.method = UITweener.Method.BounceIn;
    }

    //callback when stretch out
    private void OnTweenOutFinished(UITweener tween)
    {
        mState = StretchState.Keep;
        // Real time is used so the hold still ends while Time.timeScale is 0.
        mStartKeepTime = Time.realtimeSinceStartup;
    }

    //call to move back manually
    public void DrawBack()
    {
        // TranslateRoot must be set, either in the inspector or by an earlier StretchOut, before a
        // manual DrawBack.
        TweenPosition _back = UITweener.Begin<TweenPosition>(TranslateRoot, DrawBackTime);
        mState = StretchState.DrawBack;
        Vector3 v_from = new Vector3();
        v_from.x = OriginPosition.x + ((StretchDir == Direction.Horizonal) ? StretchDistance : 0);
        v_from.y = OriginPosition.y + ((StretchDir == Direction.Vertical) ? StretchDistance : 0);
        v_from.z = OriginPosition.z;
        _back.from = v_from;
        _back.to = OriginPosition;
         
        _back.style = UITweener.Style.Once;
        _back.onFinished = OnTweenBackFinished;
        _back.method = UITweener.Method.EaseOut;
    }

    //callback when move back
    private void OnTweenBackFinished(UITweener tween)
    {
        mState = StretchState.None;
    }

    //autodetect drawback and stretch out
    public void Update()
    {
        // After DrawBack the state is no longer Keep, so the draw back starts only once per hold.
        if(mState == StretchState.Keep && AutoDrawBack)
        {
            float _passedTime = Time.realtimeSinceStartup - mStartKeepTime;
            if(_passedTime > KeepTime)
            {
                DrawBack();
            }
        }
    }

    //get current state
    public StretchState GetState()
    {
        return mState;
    }
}
