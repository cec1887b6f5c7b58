// Stand-in for the Unity engine (UnityEngine.Transform, RectTransform): the scene hierarchy with local and world values.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World = 0, Self = 1 }

    /// <summary>Position, rotation and scale of an object and its place in the hierarchy.</summary>
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parentField;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        Vector3 m_localPosition;
        Quaternion m_localRotation = Quaternion.identity;
        Vector3 m_localScale = Vector3.one;

        internal Transform() { }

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

        public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
        public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }
        public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
        public Vector3 localEulerAngles { get { return m_localRotation.eulerAngles; } set { m_localRotation = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return parentField == null ? m_localPosition : parentField.TransformPoint(m_localPosition); }
            set { m_localPosition = parentField == null ? value : parentField.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentField == null ? m_localRotation : parentField.rotation * m_localRotation; }
            set { m_localRotation = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Vector3 lossyScale
        {
            get { return parentField == null ? m_localScale : Vector3.Scale(parentField.lossyScale, m_localScale); }
        }

        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 q = m_localPosition + m_localRotation * Vector3.Scale(m_localScale, p);
            return parentField == null ? q : parentField.TransformPoint(q);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 q = parentField == null ? p : parentField.InverseTransformPoint(p);
            q = Quaternion.Inverse(m_localRotation) * (q - m_localPosition);
            return new Vector3(Div(q.x, m_localScale.x), Div(q.y, m_localScale.y), Div(q.z, m_localScale.z));
        }

        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        public void Translate(Vector3 translation) { position += rotation * translation; }
        public void Translate(Vector3 translation, Space relativeTo) { position += relativeTo == Space.Self ? rotation * translation : translation; }
        public void Rotate(Vector3 eulers) { m_localRotation = m_localRotation * Quaternion.Euler(eulers); }

        public void LookAt(Transform target) { LookAt(target.position); }

        /// <summary>Turns the forward (z) axis towards worldPosition, keeping world up as up.</summary>
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - position;
            if (dir.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(dir, Vector3.up);
        }

        public Transform parent { get { return parentField; } set { SetParent(value, true); } }

        public Transform root { get { return parentField == null ? this : parentField.root; } }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            bool was = gameObject.activeInHierarchy;
            SetParentCore(p, worldPositionStays);
            if (!gameObject.isAsset) Engine.ActivationChanged(gameObject, was);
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

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        /// <summary>The child with that name (first match, inactive ones too); "a/b" walks down the path.</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform found = null;
                foreach (Transform c in t.children) if (c.gameObject.name == part) { found = c; break; }
                if (found == null) return null;
                t = found;
            }
            return t;
        }

        public bool IsChildOf(Transform p)
        {
            for (Transform t = this; t != null; t = t.parentField) if (t == p) return true;
            return false;
        }

        List<Transform> Siblings { get { return parentField != null ? parentField.children : null; } }

        public int GetSiblingIndex() { return Siblings == null ? 0 : Siblings.IndexOf(this); }

        public void SetSiblingIndex(int index)
        {
            List<Transform> s = Siblings;
            if (s == null) return;
            s.Remove(this);
            s.Insert(Math.Max(0, Math.Min(index, s.Count)), this);
        }

        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }

        /// <summary>Walks the children by index, as Unity's enumerator does.</summary>
        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < children.Count; i++) yield return children[i];
        }
    }

    /// <summary>Transform of a UI object; anchoredPosition is the local x/y (anchors at the parent's centre).</summary>
    public sealed class RectTransform : Transform
    {
        Vector2 m_sizeDelta = new Vector2(100f, 100f);

        internal RectTransform() { }

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector2 sizeDelta { get { return m_sizeDelta; } set { m_sizeDelta = value; } }

        public Rect rect { get { return new Rect(-m_sizeDelta.x / 2f, -m_sizeDelta.y / 2f, m_sizeDelta.x, m_sizeDelta.y); } }
    }
}
