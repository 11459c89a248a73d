/*
 * Reuses GameObjects grouped by a string key. InstantiateObject hands back an inactive member of
 * the key's list, or instantiates the prefab and adds it. ReCollectObject deactivates an object
 * after a delay so a later request can pick it up. Objects are never removed from the lists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MyGame
{
    public class ObjectPool : MonoSingleton<ObjectPool>
    {
        private Dictionary<string, List<GameObject>> cache;

        public override void Init()
        {
            base.Init();
            // Created in Init, which MonoSingleton runs, so the pool must be reached through
            // Instance or be awake before use.
            cache = new Dictionary<string, List<GameObject>>();
        }

        /// <summary>
        /// 根据创建的预制体创建对象,并将该对象放入缓存池
        /// </summary>
        /// <param name="key">预留的key</param>
        /// <param name="prefeb">需要创建的预制体</param>
        /// <returns></returns>
        public GameObject InstantiateObject(string key, GameObject prefeb, Vector3 position, Quaternion rotation)
        {
            GameObject go = null;
            //判断缓存池里是否含有key-value，满足则object.activeInhierarchy == false
            if (cache.ContainsKey(key))
            {
                // activeInHierarchy is also false for an active object under an inactive parent,
                // so such an object counts as free too.
                go = cache[key].Find((g)=> { return !g.activeInHierarchy; });
            }
            if(go == null)
            {
                //如果没找到，就重新生成对象
                go = GameObject.Instantiate(prefeb); //生成对应的物体
                //缓存池放对象
                if (!cache.ContainsKey(key))
                {
                    cache.Add(key, new List<GameObject>());
                }
                cache[key].Add(go);
            }
            // Placement is set before SetActive(true), so the object's OnEnable already sees the
            // new position and rotation.
            go.transform.position = position;
            go.transform.rotation = rotation;
            go.SetActive(true);
            return go;
        }

        /// <summary>
        /// 回收对象
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="delay">延迟时间</param>
        public void ReCollectObject(GameObject obj, float delay = 0f)
        {
            // The delay coroutine runs on the pool rather than on obj.
            StartCoroutine(Deactivate(obj, delay));
        }

        IEnumerator Deactivate(GameObject obj,float delay)
        {
            yield return new WaitForSeconds(delay);
            obj.SetActive(false);
        }
    }
}
