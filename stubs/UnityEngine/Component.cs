// Stand-in for the Unity engine (UnityEngine.Component, Behaviour, MonoBehaviour): components and script messages.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Something attached to a GameObject.</summary>
    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        [NonSerialized] internal HashSet<string> prefabSet;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }

        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public bool TryGetComponent<T>(out T component) => go.TryGetComponent(out component);
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
    }

    /// <summary>A component that can be enabled; enabling on an active object sends OnEnable, disabling OnDisable.</summary>
    public class Behaviour : Component
    {
        bool m_enabled = true;
        [NonSerialized] internal bool enabledCalled;

        public bool enabled
        {
            get => m_enabled;
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (!go.isAsset && go.activeInHierarchy) Engine.EnabledChanged(this);
            }
        }

        /// <summary>Engine-side reaction to being enabled on an active object.</summary>
        internal virtual void EngineEnabled() { }
    }

    /// <summary>Base of scripts: messages (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy,
    /// OnTriggerEnter2D) are found by name, private ones too; coroutines and Invoke run on the loop.</summary>
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine);

        /// <summary>Starts the IEnumerator method of that name (any access).</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            var m = Engine.FindMethod(GetType(), methodName, 0);
            if (m != null) return Coroutines.Start(this, (IEnumerator)m.Invoke(this, null), methodName);
            Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
            return null;
        }

        public void StopCoroutine(IEnumerator routine) { Coroutines.Stop(c => c.owner == this && c.root == routine); }

        /// <summary>Stops the coroutines this behaviour started by that method name.</summary>
        public void StopCoroutine(string methodName) { Coroutines.Stop(c => c.owner == this && c.name == methodName); }

        /// <summary>Calls the named method after time seconds of loop time.</summary>
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Pending { owner = this, method = methodName, due = Time.now + time, frame = Time.frameCount + 1 });
        }

        /// <summary>Drops this behaviour's pending Invoke calls of that name.</summary>
        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(p => p.owner == this && p.method == methodName);
        }
    }
}
