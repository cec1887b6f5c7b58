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

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public bool TryGetComponent<T>(out T component) { return go.TryGetComponent(out component); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessage(methodName, value, options); }
    }

    /// <summary>A component that can be enabled; enabling on an active object sends OnEnable, disabling OnDisable.</summary>
    public class Behaviour : Component
    {
        bool m_enabled = true;
        [NonSerialized] internal bool enabledCalled;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (go != null && !go.isAsset && go.activeInHierarchy) Engine.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled { get { return m_enabled && go.activeInHierarchy; } }

        /// <summary>Engine-side reaction to becoming enabled on an active object (Animation plays automatically).</summary>
        internal virtual void EngineEnabled() { }
    }

    /// <summary>Base of scripts: messages (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy,
    /// OnTriggerEnter2D) are found by name, private ones too; coroutines and Invoke run on the loop.</summary>
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine, null); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        /// <summary>Starts the IEnumerator method of that name (any access), passing value when it takes one argument.</summary>
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Engine.FindMethod(GetType(), methodName, value != null ? 1 : 0);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            var routine = (IEnumerator)m.Invoke(this, value != null ? new[] { value } : null);
            return Coroutines.Start(this, routine, methodName);
        }

        public void StopCoroutine(IEnumerator routine) { Coroutines.Stop(c => c.owner == this && c.root == routine); }
        public void StopCoroutine(Coroutine routine) { Coroutines.Stop(c => c == routine); }
        public void StopCoroutine(string methodName) { Coroutines.Stop(c => c.owner == this && c.method == methodName); }
        public void StopAllCoroutines() { Coroutines.Stop(c => c.owner == this); }

        /// <summary>Calls the named method after time seconds of loop time.</summary>
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Pending { owner = this, method = methodName, due = Time.now + time, frame = Time.frameCount + 1 });
        }

        public void CancelInvoke() { Engine.invokes.RemoveAll(p => p.owner == this); }
        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(p => p.owner == this && p.method == methodName); }
        public bool IsInvoking(string methodName) { return Engine.invokes.Exists(p => p.owner == this && p.method == methodName); }
    }
}
