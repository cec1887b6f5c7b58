using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// Component singleton that lives on its own object, created the first time it is asked for.
    /// </summary>
    public class UnitySingletonPersistent<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                // A destroyed instance compares equal to null, so a fresh world gets a new one.
                if (instance == null)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                return instance;
            }
        }
    }
}
