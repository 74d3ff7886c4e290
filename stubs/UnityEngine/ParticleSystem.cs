// Stands in for the Unity engine: ParticleSystem as a state holder that plays over simulated time.
using System;

namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        // A copy starts afresh, as the original did.
        [NonSerialized] bool m_Playing;
        [NonSerialized] bool m_Paused;
        [NonSerialized] float m_Start;
        [NonSerialized] float m_Stop = float.NegativeInfinity;

        public float startLifetime = 5f;
        public float startSize = 1f;
        public float startSpeed = 5f;
        public Color startColor = Color.white;
        public float playbackSpeed = 1f;
        public float emissionRate = 10f;
        public bool enableEmission = true;
        public bool loop = true;
        public float duration = 5f;
        public bool playOnAwake = true;

        public ParticleSystem()
        {
            m_Playing = playOnAwake;
            m_Start = Time.time;
        }

        public bool isPlaying
        {
            get
            {
                if (m_Playing && !loop && Time.time - m_Start >= duration) Stop();
                return m_Playing;
            }
        }

        public bool isPaused { get { return m_Paused; } }
        public bool isStopped { get { return !isPlaying && !m_Paused; } }
        public float time { get { return isPlaying ? Time.time - m_Start : 0f; } }
        public int particleCount { get { return isPlaying ? 1 : 0; } }

        public void Play() { Play(true); }

        public void Play(bool withChildren)
        {
            if (!m_Playing || m_Paused) m_Start = Time.time;
            m_Playing = true;
            m_Paused = false;
            if (withChildren) ForChildren(p => p.Play(false));
        }

        public void Stop() { Stop(true); }

        public void Stop(bool withChildren)
        {
            if (m_Playing) m_Stop = Time.time;
            m_Playing = false;
            m_Paused = false;
            if (withChildren) ForChildren(p => p.Stop(false));
        }

        public void Pause() { Pause(true); }

        public void Pause(bool withChildren)
        {
            m_Paused = m_Playing;
            m_Playing = false;
            if (withChildren) ForChildren(p => p.Pause(false));
        }

        public void Clear() { Clear(true); }

        public void Clear(bool withChildren)
        {
            m_Stop = float.NegativeInfinity;
            if (withChildren) ForChildren(p => p.Clear(false));
        }

        public void Simulate(float t) { }
        public void Emit(int count) { }

        public bool IsAlive() { return IsAlive(true); }

        // Alive while it plays, and for the particles' lifetime after it stopped.
        public bool IsAlive(bool withChildren)
        {
            bool alive = isPlaying || m_Paused || Time.time - m_Stop < startLifetime;
            if (!alive && withChildren)
            {
                foreach (ParticleSystem p in gameObject.GetComponentsInChildren<ParticleSystem>(true))
                {
                    if (p != this && p.IsAlive(false)) return true;
                }
            }
            return alive;
        }

        void ForChildren(System.Action<ParticleSystem> action)
        {
            if (gameObject == null) return;
            foreach (ParticleSystem p in gameObject.GetComponentsInChildren<ParticleSystem>(true))
            {
                if (p != this) action(p);
            }
        }
    }
}
