// Stand-in for the Unity engine (UnityEngine.GameObject): a node of the scene tree holding components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's GameObject for a headless run. The constructor attaches a Transform as the
    /// first component and registers each non-asset object in the engine's roots. Activation,
    /// component lookups and SendMessage then work on that list of components.
    /// </summary>
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    /// <summary>Scene node: a Transform plus components; created in the scene unless a prefab is being loaded.</summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        internal readonly bool isAsset;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            isAsset = Engine.loadingAsset > 0;
            Attach(new Transform());
            if (!isAsset) Engine.roots.Add(this);
            foreach (Type t in components) AddComponent(t);
        }

        /// <summary>
        /// This stub keeps any int as the layer, unlike Unity, which reports an error for a layer
        /// outside 0 to 31.
        /// </summary>
        public int layer { get; set; }
        public Transform transform => (Transform)components[0];
        public bool activeSelf => activeSelfField;
        public bool activeInHierarchy => activeSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        [Obsolete("GameObject.active is obsolete. Use GameObject.SetActive(), GameObject.activeSelf or GameObject.activeInHierarchy.")]
        public bool active { get => activeInHierarchy; set => SetActive(value); }

        /// <summary>Activation sends Awake/OnEnable, deactivation OnDisable and stops the coroutines, as in Unity.</summary>
        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            bool was = activeInHierarchy;
            activeSelfField = value;
            Engine.ActivationChanged(this, was);
        }

        internal Component Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            return c;
        }

        internal void ReplaceTransform(Transform t)
        {
            Transform old = transform;
            t.go = this;
            components[0] = t;
            t.CopyFrom(old);
            old.destroyed = true;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>Adds a component; on an active scene object its Awake and OnEnable run at once. UI components
        /// and RectTransform turn the Transform into a RectTransform, as Unity's RequireComponent does.</summary>
        public Component AddComponent(Type componentType)
        {
            bool ui = typeof(EventSystems.UIBehaviour).IsAssignableFrom(componentType) && !typeof(EventSystems.EventSystem).IsAssignableFrom(componentType);
            if ((ui || componentType == typeof(Canvas) || componentType == typeof(RectTransform)) && !(transform is RectTransform)) ReplaceTransform(new RectTransform());
            if (typeof(Transform).IsAssignableFrom(componentType)) return transform;
            Component c = Attach((Component)Activator.CreateInstance(componentType, true));
            if (!isAsset && activeInHierarchy) Engine.Wake(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t && !c.destroyed) return t;
            return default(T);
        }

        public Component GetComponent(Type type) => components.Find(c => type.IsInstanceOfType(c) && !c.destroyed);

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        /// <summary>Depth-first from this object, skipping inactive objects unless includeInactive.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.components) if (c is T t && !c.destroyed) list.Add(t);
            foreach (Transform child in go.transform.children) Collect(child.gameObject, includeInactive, list);
        }

        /// <summary>This object's or the nearest active parent's component.</summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.activeInHierarchy ? t.gameObject.GetComponent<T>() : default(T);
                if (c != null) return c;
            }
            return default(T);
        }

        /// <summary>Calls the named method (any access) on every MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour mb && !c.destroyed) received |= Engine.Call(mb, methodName, value, value != null, out _);
            }
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }
}
