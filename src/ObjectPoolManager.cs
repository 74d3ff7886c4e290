/*
 * Keeps one pool of reusable GameObject instances per resource path, behind a lazily created
 * singleton. CreateObject loads the prefab from Resources on first request and hands out a pooled
 * or new instance. RemoveObject deactivates an instance and stacks it for reuse, or destroys it
 * when no pool exists for that path.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 对象池管理器(单例)
/// <para>重用已创建的对象方便管理预设,节约创建对象的时间,尤其是在游戏过程中大量物体的创建和回收.</para>
/// <para>游戏开始后首先运行后,如果没有调用过预设在pool里创建过物体,无法回收,会对应创建实体对象.</para>
/// </summary>
class ObjectPoolManager
{
    private static volatile ObjectPoolManager _instance;
    private static readonly object Lock = new object();
    private readonly Dictionary<string, Pool> _pools = new Dictionary<string, Pool>();
    private ObjectPoolManager()
    {
    }
    public static ObjectPoolManager Instance
    {
        get
        {
            // Double-checked locking: the volatile field and the second null check inside the lock
            // keep two threads from each creating an instance.
            if (_instance == null)
            {
                lock (Lock)
                {
                    if (_instance == null)
                        _instance = new ObjectPoolManager();
                }
            }
            return _instance;
        }
    }
    public GameObject CreateObject(string prefabName)
    {
        if (!_pools .ContainsKey(prefabName))
        {
            UnityEngine.Object res = Resources.Load(prefabName);
            // A missing resource returns null without recording a pool, so a later call tries the
            // load again.
            if (res == null) return null;
            _pools[prefabName] = new Pool(Resources.Load(prefabName));
        }
        return _pools[prefabName].GetObject();
    }

    public void RemoveObject(string prefabName, GameObject o)
    {
        if (!_pools.ContainsKey(prefabName))
        {
            GameObject.Destroy(o);
            return;
        }
        _pools[prefabName].RemoveObject(o);
    }
    public void Clear()
    {
        // Drops the pool records; instances already returned are not destroyed by this call, and
        // later requests start fresh pools.
        _pools.Clear();
    }


    class Pool
    {
        private readonly UnityEngine.Object _prefab;
        private readonly Stack<GameObject> _stack = new Stack<GameObject>();
        public Pool(UnityEngine.Object prefab)
        {
            _prefab = prefab;
        }
        public void RemoveObject(GameObject obj)
        {
            obj.SetActiveRecursively(false);
            _stack.Push(obj);
        }
        public GameObject GetObject()
        {
            GameObject obj;
            // Reuses the most recently returned instance first (stack order) and reactivates it
            // together with its children.
            if(_stack.Count > 0)
            {
                obj = _stack.Pop();
                obj.SetActiveRecursively(true);
            }
            else
            {
                obj = GameObject.Instantiate(_prefab) as GameObject;
            }
            return obj;
        }
    }
}
