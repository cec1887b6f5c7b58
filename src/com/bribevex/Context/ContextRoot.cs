using UnityEngine;

namespace com.bribevex.Context
{
    /// <summary>
    /// Scene object that owns a context; the subclass builds it in its own Awake.
    /// </summary>
    public class ContextRoot<TRoot, TContext> : MonoBehaviour where TRoot : ContextRoot<TRoot, TContext>
    {
        public TContext Context { get; set; }
    }
}
