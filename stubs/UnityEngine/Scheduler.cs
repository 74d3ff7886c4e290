// Stands in for the Unity engine: runs coroutines and Invoke/InvokeRepeating over the simulated frames.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Scheduler
    {
        sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public string methodName;
            public Coroutine handle = new Coroutine();
            public object waitFor;
            public int frame;
            public float until;
            public bool endOfFrame;
            public bool running;
        }

        sealed class Invocation
        {
            public MonoBehaviour owner;
            public string methodName;
            public float time;
            public float repeatRate;
        }

        static readonly List<Routine> s_Routines = new List<Routine>();
        static readonly List<Invocation> s_Invocations = new List<Invocation>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator body, string methodName)
        {
            if (body == null) return null;
            Routine r = new Routine();
            r.owner = owner;
            r.body = body;
            r.methodName = methodName;
            if (owner.m_Destroyed || !owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                r.handle.m_Done = true;
                return r.handle;
            }
            s_Routines.Add(r);
            Step(r);
            return r.handle;
        }

        static void Step(Routine r)
        {
            if (r.handle.m_Done || r.running) return;
            bool more;
            r.running = true;
            try
            {
                more = r.body.MoveNext();
            }
            catch (Exception e)
            {
                PlayerLoop.Report(e);
                more = false;
            }
            r.running = false;
            if (r.handle.m_Done) return;
            if (!more)
            {
                Finish(r);
                return;
            }
            object y = r.body.Current;
            r.waitFor = null;
            r.endOfFrame = false;
            r.frame = Time.frameCount;
            r.until = 0f;
            if (y is WaitForSeconds) r.until = Time.time + ((WaitForSeconds)y).m_Seconds;
            else if (y is WaitForEndOfFrame) r.endOfFrame = true;
            else if (y is Coroutine || y is WWW || y is AsyncOperation) r.waitFor = y;
            else if (y is IEnumerator) r.waitFor = Start(r.owner, (IEnumerator)y, null);
        }

        static void Finish(Routine r)
        {
            r.handle.m_Done = true;
            s_Routines.Remove(r);
            foreach (Routine waiting in s_Routines.ToArray())
            {
                if (waiting.waitFor == r.handle) Step(waiting);
            }
        }

        static bool Ready(Routine r, bool endOfFrame)
        {
            if (r.endOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (r.waitFor is Coroutine) return ((Coroutine)r.waitFor).m_Done;
            if (r.waitFor is WWW) return ((WWW)r.waitFor).isDone;
            if (r.waitFor is AsyncOperation) return ((AsyncOperation)r.waitFor).isDone;
            return Time.frameCount > r.frame && Time.time >= r.until;
        }

        internal static void Resume(bool endOfFrame)
        {
            foreach (Routine r in s_Routines.ToArray())
            {
                if (!r.handle.m_Done && Ready(r, endOfFrame)) Step(r);
            }
        }

        internal static void Stop(MonoBehaviour owner, object which)
        {
            foreach (Routine r in s_Routines.ToArray())
            {
                if (r.owner != owner && !ReferenceEquals(r.owner, owner)) continue;
                bool match = which is string ? r.methodName == (string)which : (ReferenceEquals(r.body, which) || ReferenceEquals(r.handle, which));
                if (match)
                {
                    r.handle.m_Done = true;
                    s_Routines.Remove(r);
                }
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Routine r in s_Routines.ToArray())
            {
                if (ReferenceEquals(r.owner, owner))
                {
                    r.handle.m_Done = true;
                    s_Routines.Remove(r);
                }
            }
        }

        internal static void Invoke(MonoBehaviour owner, string methodName, float time, float repeatRate)
        {
            Invocation i = new Invocation();
            i.owner = owner;
            i.methodName = methodName;
            i.time = Time.time + time;
            i.repeatRate = repeatRate;
            s_Invocations.Add(i);
        }

        internal static void CancelInvoke(MonoBehaviour owner, string methodName)
        {
            s_Invocations.RemoveAll(i => ReferenceEquals(i.owner, owner) && (methodName == null || i.methodName == methodName));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string methodName)
        {
            return s_Invocations.Exists(i => ReferenceEquals(i.owner, owner) && (methodName == null || i.methodName == methodName));
        }

        internal static void RunInvokes()
        {
            foreach (Invocation i in s_Invocations.ToArray())
            {
                if (i.time > Time.time || !s_Invocations.Contains(i)) continue;
                if (i.owner.m_Destroyed)
                {
                    s_Invocations.Remove(i);
                    continue;
                }
                if (i.repeatRate > 0f) i.time += i.repeatRate;
                else s_Invocations.Remove(i);
                Scene.Call(i.owner, i.methodName, null, false);
            }
        }
    }
}
