// Stands in for tk2d's tk2dAnimatedSprite, with this game's additions (speed scale, pause, manual
// stepping with bManuUpdate/Run, trigger point, clip names). It plays clips of its library `anim` over
// the simulated frames: each frame reached that carries an event calls animationEventDelegate, and a
// clip played once calls animationCompleteDelegate at its end. A clip the library lacks (there is no
// art) plays as a blank placeholder clip of four frames at 10 fps, once, whose third frame carries an
// event; placeholder clips get the same id in every library.

using System.Collections.Generic;
using UnityEngine;

public class tk2dAnimatedSprite : tk2dSprite
{
    public delegate void AnimationEventDelegate(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum);
    public delegate void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId);

    private const int PlaceholderIdBase = 0x10000;
    private const int PlaceholderFrames = 4;
    private const float PlaceholderFps = 10f;
    private const int PlaceholderEventFrame = 2;

    private static List<tk2dSpriteAnimationClip> sPlaceholders = new List<tk2dSpriteAnimationClip>();

    public tk2dSpriteAnimation anim;

    /// <summary>
    /// The point where effects and shots leave the sprite, as a fraction of its quad.
    /// </summary>
    public Vector2 triggerPos = Vector2.zero;

    /// <summary>
    /// When set, the sprite does not step itself each frame; its owner steps it with Run.
    /// </summary>
    public bool bManuUpdate = false;

    public AnimationEventDelegate animationEventDelegate;
    public AnimationCompleteDelegate animationCompleteDelegate;

    private tk2dSpriteAnimationClip mClip;
    private int mClipId = -1;
    private float mClipTime = 0f;
    private float mSpeedScale = 1f;
    private bool mPlaying = false;
    private bool mPaused = false;

    public bool paused
    {
        get { return mPaused; }
    }

    private void Update()
    {
        if (!bManuUpdate)
        {
            Step(Time.deltaTime);
        }
    }

    /// <summary>
    /// Steps the animation by dt seconds when the sprite is stepped by hand (bManuUpdate), or when its
    /// object is hidden and so gets no Update: the game hides stacked soldiers and they fight on.
    /// </summary>
    public void Run(float dt)
    {
        if (bManuUpdate || !gameObject.activeInHierarchy)
        {
            Step(dt);
        }
    }

    public void Play(int id)
    {
        Play(id, true, 1f);
    }

    public void Play(string name)
    {
        Play(name, 1f, true);
    }

    public void Play(string name, float speedScale)
    {
        Play(name, speedScale, true);
    }

    /// <summary>
    /// Plays the clip of that name at speedScale times its speed and returns its id. Without restart,
    /// a clip that is already playing goes on from where it is.
    /// </summary>
    public int Play(string name, float speedScale, bool restart)
    {
        int id = anim != null ? anim.GetClipIdByName(name) : -1;
        if (id < 0)
        {
            id = PlaceholderId(name);
        }
        Play(id, restart, speedScale);
        return id;
    }

    /// <summary>
    /// Plays the clip with that id (see Play by name).
    /// </summary>
    public void Play(int id, bool restart, float speedScale)
    {
        tk2dSpriteAnimationClip clip = GetClip(id);
        mSpeedScale = speedScale;
        if (!restart && mPlaying && mClip == clip)
        {
            return;
        }

        mClip = clip;
        mClipId = id;
        mClipTime = 0f;
        mPlaying = true;
        mPaused = false;
        ShowFrame(0);
    }

    public void Stop()
    {
        mPlaying = false;
    }

    public void Pause()
    {
        mPaused = true;
    }

    public void Resume()
    {
        mPaused = false;
    }

    public bool isPlaying()
    {
        return mPlaying;
    }

    public bool isPlaying(string name)
    {
        return mPlaying && mClip != null && mClip.name == name;
    }

    /// <summary>
    /// The name of the clip playing now, or "" when none is.
    /// </summary>
    public string curPlayingClipName()
    {
        return mPlaying && mClip != null ? mClip.name : "";
    }

    /// <summary>
    /// The name of the clip played last, playing or ended, or "" before any.
    /// </summary>
    public string prePlayedClipName()
    {
        return mClip != null ? mClip.name : "";
    }

    /// <summary>
    /// Stops the animation and drops the callbacks, before the sprite is given back.
    /// </summary>
    public void Clean()
    {
        animationEventDelegate = null;
        animationCompleteDelegate = null;
        Stop();
    }

    private tk2dSpriteAnimationClip GetClip(int id)
    {
        if (anim != null && id >= 0 && id < anim.clips.Length && anim.clips[id] != null)
        {
            return anim.clips[id];
        }
        if (id >= PlaceholderIdBase && id - PlaceholderIdBase < sPlaceholders.Count)
        {
            return sPlaceholders[id - PlaceholderIdBase];
        }
        return sPlaceholders[PlaceholderId(id.ToString()) - PlaceholderIdBase];
    }

    private static int PlaceholderId(string name)
    {
        for (int i = 0; i < sPlaceholders.Count; ++i)
        {
            if (sPlaceholders[i].name == name)
            {
                return PlaceholderIdBase + i;
            }
        }

        tk2dSpriteAnimationClip clip = new tk2dSpriteAnimationClip();
        clip.name = name;
        clip.fps = PlaceholderFps;
        clip.wrapMode = tk2dSpriteAnimationClip.WrapMode.Once;
        clip.frames = new tk2dSpriteAnimationFrame[PlaceholderFrames];
        for (int i = 0; i < PlaceholderFrames; ++i)
        {
            clip.frames[i] = new tk2dSpriteAnimationFrame();
            clip.frames[i].triggerEvent = (i == PlaceholderEventFrame);
        }
        sPlaceholders.Add(clip);
        return PlaceholderIdBase + sPlaceholders.Count - 1;
    }

    private void Step(float dt)
    {
        if (!mPlaying || mPaused || mClip == null || mClip.frames.Length == 0)
        {
            return;
        }

        tk2dSpriteAnimationClip clip = mClip;
        int count = clip.frames.Length;
        if (clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Single)
        {
            ShowFrame(0);
            return;
        }

        int before = (int)mClipTime;
        mClipTime += dt * clip.fps * mSpeedScale;
        int after = (int)mClipTime;

        // Every frame passed since the last step is reached in turn, so no event is skipped.
        for (int step = before + 1; step <= after; ++step)
        {
            if (clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once && step >= count)
            {
                mPlaying = false;
                if (animationCompleteDelegate != null)
                {
                    animationCompleteDelegate(this, mClipId);
                }
                return;
            }

            ShowFrame(FrameAt(clip, step));
            if (mClip != clip || !mPlaying)
            {
                // The event handler started another clip or stopped this one.
                return;
            }
        }
    }

    private static int FrameAt(tk2dSpriteAnimationClip clip, int step)
    {
        int count = clip.frames.Length;
        switch (clip.wrapMode)
        {
            case tk2dSpriteAnimationClip.WrapMode.LoopSection:
                int loopStart = Mathf.Clamp(clip.loopStart, 0, count - 1);
                return step < count ? step : loopStart + (step - loopStart) % (count - loopStart);
            case tk2dSpriteAnimationClip.WrapMode.PingPong:
                int period = Mathf.Max(1, count * 2 - 2);
                int i = step % period;
                return i < count ? i : period - i;
            case tk2dSpriteAnimationClip.WrapMode.Once:
                return Mathf.Min(step, count - 1);
            default:
                return step % count;
        }
    }

    private void ShowFrame(int frame)
    {
        if (mClip == null || mClip.frames.Length == 0)
        {
            return;
        }

        tk2dSpriteAnimationFrame f = mClip.frames[frame];
        spriteId = f.spriteId;
        if (f.triggerEvent && animationEventDelegate != null)
        {
            animationEventDelegate(this, mClip, f, frame);
        }
    }
}
