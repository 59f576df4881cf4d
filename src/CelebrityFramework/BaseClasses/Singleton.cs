/*
 * Gives lazy global access to one component of type T. Instance looks up an existing object of
 * that type in the scene, or creates a persistent GameObject carrying a new T when none exists.
 * Static fields belong to each closed Singleton<T> type, so every T has its own cached instance,
 * lock and quitting flag.
 */
using UnityEngine;

namespace CelebrityFramework.BaseClasses
{
    public partial class Singleton<T> : FullInspector.BaseBehavior<FullInspector.FullSerializerSerializer> where T : FullInspector.BaseBehavior<FullInspector.FullSerializerSerializer>
    {
        private static T _instance;
        private static object _lock = new object();
        private static bool applicationIsQuitting = false;

        public static T Instance
        {
            get
            {
                if (applicationIsQuitting)
                {
                    return null;
                }

                lock (_lock)
                {
                    if (_instance == null)
                    {
                        _instance = (T)FindObjectOfType(typeof(T));
                        
                        // When more than one T exists in the scene, the object found first is
                        // returned and no new one is created.
                        if (FindObjectsOfType(typeof(T)).Length > 1)
                        {
                            return _instance;
                        }
                        
                        if (_instance == null)
                        {
                            GameObject singleton = new GameObject();
                            _instance = singleton.AddComponent<T>();
                            singleton.name = "(singleton) " + typeof(T).ToString();
                            // Kept alive across scene loads.
                            DontDestroyOnLoad(singleton);
                        }
                    }

                    return _instance;
                }
            }
        }

        /// <summary>
        /// Once any Singleton&lt;T&gt; for this T is destroyed, Instance returns null from then on
        /// and never creates a new object.
        /// </summary>
        public void OnDestroy()
        {
            applicationIsQuitting = true;
        }
    }
}
