// Stands in for the Unity engine: legacy Animation as a state holder; with no art, a clip plays for a short
// fixed length of simulated time.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animation : Behaviour
    {
        // Length of a clip that no art describes.
        const float ClipLength = 0.5f;

        // When each playing clip started.
        readonly Dictionary<string, float> m_Playing = new Dictionary<string, float>();

        public bool Play() { return Play(string.Empty); }

        public bool Play(string animation)
        {
            m_Playing.Clear();
            m_Playing[animation ?? string.Empty] = Time.time;
            return true;
        }

        public void Stop(string name) { m_Playing.Remove(name); }

        public bool IsPlaying(string name)
        {
            float start;
            return m_Playing.TryGetValue(name, out start) && Time.time - start < ClipLength;
        }
    }
}
