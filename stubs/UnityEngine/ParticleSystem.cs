// Stands in for the Unity engine: ParticleSystem as a state holder. With no art it is a one-shot system: it
// plays from its creation (as on awake) for a fixed duration of simulated time, and its particles live on
// for startLifetime after it stops.
using System;

namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        const float Duration = 5f;

        // A copy starts afresh, as the original did.
        [NonSerialized] bool m_Playing = true;
        [NonSerialized] float m_Start = Time.time;
        [NonSerialized] float m_Stop = float.NegativeInfinity;

        public float startLifetime = 5f;
        public float startSize = 1f;
        public float playbackSpeed = 1f;

        public bool isStopped { get { return !Playing; } }

        bool Playing
        {
            get
            {
                if (m_Playing && Time.time - m_Start >= Duration)
                {
                    m_Playing = false;
                    m_Stop = m_Start + Duration;
                }
                return m_Playing;
            }
        }

        public void Play() { Play(true); }

        public void Play(bool withChildren)
        {
            if (!Playing) m_Start = Time.time;
            m_Playing = true;
            if (withChildren) ForChildren(p => p.Play(false));
        }

        public void Stop() { Stop(true); }

        public void Stop(bool withChildren)
        {
            if (Playing) m_Stop = Time.time;
            m_Playing = false;
            if (withChildren) ForChildren(p => p.Stop(false));
        }

        public void Clear() { Clear(true); }

        public void Clear(bool withChildren)
        {
            m_Stop = float.NegativeInfinity;
            if (withChildren) ForChildren(p => p.Clear(false));
        }

        // Alive while it plays, and for the particles' lifetime after it stopped.
        public bool IsAlive(bool withChildren)
        {
            if (Playing || Time.time - m_Stop < startLifetime) return true;
            bool alive = false;
            if (withChildren) ForChildren(p => alive |= p.IsAlive(false));
            return alive;
        }

        void ForChildren(Action<ParticleSystem> action)
        {
            foreach (ParticleSystem p in gameObject.GetComponentsInChildren<ParticleSystem>(true))
            {
                if (p != this) action(p);
            }
        }
    }
}
