using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// Scene component reachable through Instance; the last one to wake is the instance.
    /// </summary>
    public class SingletonMonoBehaviour<T> : MonoBehaviour where T : SingletonMonoBehaviour<T>
    {
        public static T Instance { get; private set; }

        protected virtual void Awake()
        {
            Instance = (T)this;
        }
    }
}
