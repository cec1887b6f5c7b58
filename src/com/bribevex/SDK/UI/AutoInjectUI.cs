/*
 * Fills marked fields of any object by reflection. For each field carrying AutoUIInject, from the
 * target's own type up through its base classes, it looks up a node below a root transform. It
 * then stores that Transform, its GameObject or a component of the field's type. Array fields take
 * one lookup per index from a pattern path, and a field with no path is found by a depth-first
 * search for its name.
 */
using System;
using System.Reflection;
using UnityEngine;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// Fills [AutoUIInject] fields with the nodes and components they name.
    /// </summary>
    public static class AutoInjectUI
    {
        /// <summary>
        /// The T component of go (added when missing), with its fields filled from go's tree.
        /// </summary>
        public static T TouchAutoInjectUI<T>(GameObject go) where T : Component
        {
            T script = go.GetComponent<T>();
            // An existing component is returned as it is; only one added here gets its fields
            // filled.
            if (script == null)
            {
                script = go.AddComponent<T>();
                Inject(script, go.transform);
            }
            return script;
        }

        /// <summary>
        /// Sets every [AutoUIInject] field of target, looked up below root; a missing node leaves
        /// null.
        /// </summary>
        public static void Inject(object target, Transform root)
        {
            // Walking the base types with DeclaredOnly reaches private fields of base classes,
            // which GetFields on the derived type alone would miss, and it visits each field once.
            for (Type type = target.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    AutoUIInject inject = field.GetCustomAttribute<AutoUIInject>();
                    if (inject == null)
                    {
                        continue;
                    }
                    string path = string.IsNullOrEmpty(inject.Path) ? null : inject.Path;
                    if (field.FieldType.IsArray)
                    {
                        Type elementType = field.FieldType.GetElementType();
                        Array values = Array.CreateInstance(elementType, inject.Count);
                        for (int i = 0; i < inject.Count; i++)
                        {
                            // With path Item?, Start 1 and Count 3, the lookups are Item1, Item2
                            // and Item3; a missing node leaves that slot null.
                            string itemPath = path.Replace("?", (inject.Start + i).ToString());
                            values.SetValue(Resolve(root.Find(itemPath), elementType), i);
                        }
                        field.SetValue(target, values);
                    }
                    else
                    {
                        // Transform.Find follows the slash-separated path from root only, while
                        // the name search reaches any depth.
                        Transform node = path == null ? FindDeep(root, field.Name) : root.Find(path);
                        field.SetValue(target, Resolve(node, field.FieldType));
                    }
                }
            }
        }

        private static object Resolve(Transform node, Type type)
        {
            if (node == null)
            {
                return null;
            }
            if (type.IsInstanceOfType(node))
            {
                return node;
            }
            if (type == typeof(GameObject))
            {
                return node.gameObject;
            }
            Component component = node.GetComponent(type);
            // Unity's == reports a missing component as null, so the field gets a true null.
            return component == null ? null : component;
        }

        /// <summary>
        /// The first node named name below root, depth first.
        /// </summary>
        private static Transform FindDeep(Transform root, string name)
        {
            foreach (Transform child in root)
            {
                if (child.name == name)
                {
                    return child;
                }
                Transform found = FindDeep(child, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
