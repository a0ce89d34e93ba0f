/*
 * Keeps a first-in, first-out queue of inactive copies of one prefab. The constructor fills it
 * with initialCapacity instances parked under cacheParent; GetObjFromPool hands one out active,
 * instantiating a new copy when the queue is empty; Recycle deactivates an object and queues it
 * again. Recycle accepts any GameObject, and recycling one object twice queues it twice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace NorreVia
{
    public class GameObjectPool
    {
        Queue<GameObject> pool;
        GameObject prefab;
        Transform cacheParent;

        public GameObjectPool(GameObject obj, Transform cacheParent, int initialCapacity)
        {
            prefab = obj;
            pool = new Queue<GameObject>(initialCapacity);
            this.cacheParent = cacheParent;
            for (int i = 0; i < initialCapacity; i++)
            {
                //实例化Prefab物体
                var go = GameObject.Instantiate(prefab);
                go.transform.parent = this.cacheParent;
                go.SetActive(false);
                pool.Enqueue(go);
            }
        }

        public GameObject GetObjFromPool(Transform parent = null)
        {
            GameObject obj = null;
            // On empty, the fresh copy is queued and then dequeued at once, so the pool grows only
            // on demand.
            if (pool.Count <= 0)
            {
                //存储为新的GameObjcet
                obj = GameObject.Instantiate(prefab);
                obj.transform.parent = cacheParent;
                pool.Enqueue(obj);
            }
            obj = pool.Dequeue();
            // A null parent makes the handed-out object a scene root.
            obj.transform.SetParent(parent);
            obj.SetActive(true);
            return obj;
        }

        public void Recycle(GameObject obj)
        {
            obj.transform.SetParent(cacheParent);
            obj.SetActive(false);
            pool.Enqueue(obj);
        }
    }
}
