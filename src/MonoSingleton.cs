/*
 * Gives each MonoBehaviour subclass T one shared instance. Instance returns the cached one, or
 * else finds one in the scene and runs Init on it. Failing that, it creates a GameObject holding a
 * new T, and that component's Awake caches it and runs Init. Awake keeps only the first instance
 * it sees.
 */
using UnityEngine;

namespace MyGame
{
    public class MonoSingleton<T> : MonoBehaviour
       where T : MonoSingleton<T>
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if(instance == null)
                {
                    instance = FindObjectOfType<T>();
                    if(instance == null)
                    {
                        GameObject instanceGObj = new GameObject("Singleton of" + typeof(T));
                        instanceGObj.AddComponent<T>();
                    }
                    else
                    {
                        instance.Init();
                    }
                }
                return instance;
            }
        }

        public void Awake()
        {
            if (instance == null)
            {
                instance = this as T;
                Init();
            }
        }

        public virtual void Init(){}
    }
}
