using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 声音管理: one looping track each for music (bg) and ambience (envm), one-shot sounds for
/// effects (sfx) and voices (vfx), each kind switched on or off by the settings. A limited sound
/// is not started again within MinRepeatTime of the same clip, so a crowd of units does not stack
/// it. This player has no audio output: what is playing is kept, not heard.
/// </summary>
public class AudioManager
{
    public enum AudioType
    {
        bg,     //背景音乐
        envm,   //环境音
        sfx,    //音效
        vfx,    //语音
    }

    private const float MinRepeatTime = 0.1f;

    private static AudioManager _instance;

    public static AudioManager Instance
    {
        get { return _instance ?? (_instance = new AudioManager()); }
    }

    //狙击手射击音效的上次播放时间
    public float _soundLastSniper;

    private bool _musicOn = true;
    private bool _envmOn = true;
    private bool _sfxOn = true;

    //正在播放的循环音 (bg, envm)
    private readonly Dictionary<AudioType, string> _loops = new Dictionary<AudioType, string>();
    //限制播放的音效上次播放的时间
    private readonly Dictionary<string, float> _lastPlayTime = new Dictionary<string, float>();

    private AudioManager() { }

    /// <summary>
    /// A looping clip replaces the one of its kind and keeps its place while its kind is off, to
    /// sound again when switched on.
    /// </summary>
    public void PlayClip(string clipName, AudioType type = AudioType.sfx, bool loop = false, bool limit = false)
    {
        if (loop)
        {
            _loops[type] = clipName;
            return;
        }
        if (!IsOn(type))
        {
            return;
        }
        if (limit)
        {
            float last;
            if (_lastPlayTime.TryGetValue(clipName, out last) && Time.realtimeSinceStartup - last < MinRepeatTime)
            {
                return;
            }
            _lastPlayTime[clipName] = Time.realtimeSinceStartup;
        }
    }

    public void StopClip(string clipName)
    {
        List<AudioType> stopped = new List<AudioType>();
        foreach (KeyValuePair<AudioType, string> loop in _loops)
        {
            if (loop.Value == clipName)
            {
                stopped.Add(loop.Key);
            }
        }
        foreach (AudioType type in stopped)
        {
            _loops.Remove(type);
        }
    }

    /// <summary>
    /// Stops every track, as a new level starts.
    /// </summary>
    public void ClearClip()
    {
        _loops.Clear();
        _lastPlayTime.Clear();
    }

    public void ResetSoundCount()
    {
        _lastPlayTime.Clear();
        _soundLastSniper = 0;
    }

    public void SetMusicOn(bool on)
    {
        _musicOn = on;
    }

    public void SetEnvmOn(bool on)
    {
        _envmOn = on;
    }

    public void SetSfxOn(bool on)
    {
        _sfxOn = on;
    }

    private bool IsOn(AudioType type)
    {
        switch (type)
        {
            case AudioType.bg:
                return _musicOn;
            case AudioType.envm:
                return _envmOn;
            default:
                return _sfxOn;
        }
    }
}
