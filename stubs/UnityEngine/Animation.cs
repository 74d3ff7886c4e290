// Stands in for the Unity engine: legacy Animation as a state holder; a clip plays for its length in simulated time.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Once = 1,
        Loop = 2,
        PingPong = 4,
        Default = 0,
        ClampForever = 8,
        Clamp = 1,
    }

    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4,
    }

    public sealed class AnimationClip : Object
    {
        public float length = Animation.DefaultClipLength;
        public WrapMode wrapMode;
    }

    public sealed class Animation : Behaviour
    {
        // Length of a clip that no art describes.
        internal const float DefaultClipLength = 0.5f;

        readonly Dictionary<string, AnimationClip> m_Clips = new Dictionary<string, AnimationClip>();
        readonly Dictionary<string, float> m_Playing = new Dictionary<string, float>();

        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode;

        public void AddClip(AnimationClip clip, string newName)
        {
            m_Clips[newName] = clip;
            if (this.clip == null) this.clip = clip;
        }

        public AnimationClip GetClip(string name)
        {
            AnimationClip c;
            return m_Clips.TryGetValue(name, out c) ? c : null;
        }

        public int GetClipCount() { return m_Clips.Count; }

        public bool Play() { return Play(clip != null ? clip.name : string.Empty, PlayMode.StopSameLayer); }

        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

        public bool Play(string animation, PlayMode mode)
        {
            m_Playing.Clear();
            m_Playing[animation ?? string.Empty] = Time.time;
            return true;
        }

        public bool Play(PlayMode mode) { return Play(); }

        public void CrossFade(string animation) { Play(animation); }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }

        public void Stop() { m_Playing.Clear(); }

        public void Stop(string name) { m_Playing.Remove(name); }

        public void Rewind() { }
        public void Sample() { }

        public bool isPlaying
        {
            get
            {
                foreach (string name in m_Playing.Keys)
                {
                    if (IsPlaying(name)) return true;
                }
                return false;
            }
        }

        public bool IsPlaying(string name)
        {
            float start;
            if (!m_Playing.TryGetValue(name, out start)) return false;
            AnimationClip c = GetClip(name);
            WrapMode mode = c != null && c.wrapMode != WrapMode.Default ? c.wrapMode : wrapMode;
            if (mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever) return true;
            return Time.time - start < (c != null ? c.length : DefaultClipLength);
        }
    }
}
