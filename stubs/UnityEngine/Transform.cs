// Stand-in for the Unity engine (UnityEngine.Transform, RectTransform): the scene hierarchy with local and world values.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Position, rotation and scale of an object and its place in the hierarchy.</summary>
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parentField;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        Vector3 m_localPosition;
        Quaternion m_localRotation = Quaternion.identity;
        Vector3 m_localScale = Vector3.one;

        internal Transform() { }

        /// <summary>Takes the place of old (AddComponent of a RectTransform replaces the Transform).</summary>
        internal void CopyFrom(Transform old)
        {
            m_localPosition = old.m_localPosition;
            m_localRotation = old.m_localRotation;
            m_localScale = old.m_localScale;
            parentField = old.parentField;
            children = old.children;
            foreach (Transform c in children) c.parentField = this;
            if (parentField != null) parentField.children[parentField.children.IndexOf(old)] = this;
        }

        public Vector3 localPosition { get => m_localPosition; set => m_localPosition = value; }
        public Vector3 localScale { get => m_localScale; set => m_localScale = value; }
        public Vector3 localEulerAngles { get => m_localRotation.eulerAngles; set => m_localRotation = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => parentField == null ? m_localPosition : parentField.TransformPoint(m_localPosition);
            set => m_localPosition = parentField == null ? value : parentField.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentField == null ? m_localRotation : parentField.rotation * m_localRotation;
            set => m_localRotation = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        public Vector3 lossyScale => parentField == null ? m_localScale : Vector3.Scale(parentField.lossyScale, m_localScale);

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 q = m_localPosition + m_localRotation * Vector3.Scale(m_localScale, p);
            return parentField == null ? q : parentField.TransformPoint(q);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 q = Quaternion.Inverse(m_localRotation) * ((parentField == null ? p : parentField.InverseTransformPoint(p)) - m_localPosition);
            return new Vector3(Div(q.x, m_localScale.x), Div(q.y, m_localScale.y), Div(q.z, m_localScale.z));
        }

        static float Div(float a, float b) => b == 0f ? 0f : a / b;

        /// <summary>Turns the forward (z) axis towards worldPosition, keeping world up as up.</summary>
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - position;
            if (dir.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(dir);
        }

        public Transform parent { get => parentField; set => SetParent(value, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            bool was = gameObject.activeInHierarchy;
            SetParentCore(p, worldPositionStays);
            Engine.ActivationChanged(gameObject, was);
        }

        internal void SetParentCore(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            if (parentField != null) parentField.children.Remove(this);
            else Engine.roots.Remove(gameObject);
            parentField = p;
            if (p != null) p.children.Add(this);
            else if (!gameObject.isAsset) Engine.roots.Add(gameObject);
            if (!worldPositionStays) return;
            rotation = rot;
            position = pos;
            Vector3 ps = p == null ? Vector3.one : p.lossyScale;
            m_localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
        }

        public int childCount => children.Count;

        /// <summary>
        /// An index outside the children throws the list's ArgumentOutOfRangeException here, where
        /// Unity throws a UnityException.
        /// </summary>
        public Transform GetChild(int index) => children[index];

        /// <summary>The child with that name (first match, inactive ones too); "a/b" walks down the path.</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                t = t.children.Find(c => c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public bool IsChildOf(Transform p)
        {
            for (Transform t = this; t != null; t = t.parentField) if (t == p) return true;
            return false;
        }

        public void SetAsLastSibling()
        {
            // A root object stays where it is in this stub, while in Unity SetAsLastSibling also
            // moves a root object to the end of the scene's root list.
            if (parentField == null) return;
            parentField.children.Remove(this);
            parentField.children.Add(this);
        }

        /// <summary>Walks the children by index, as Unity's enumerator does.</summary>
        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < children.Count; i++) yield return children[i];
        }
    }

    /// <summary>Transform of a UI object; anchoredPosition is the local x/y (anchors at the parent's centre).</summary>
    public sealed class RectTransform : Transform
    {
        internal RectTransform() { }

        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
    }
}
