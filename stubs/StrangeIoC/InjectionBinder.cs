// Stand-in for StrangeIoC's InjectionBinder (strange.extensions.injector.impl).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace strange.extensions.injector.impl
{
    /// <summary>
    /// Maps types to values and fills the [Inject] properties and fields of an object.
    /// </summary>
    public class InjectionBinder
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private readonly Dictionary<Type, InjectionBinding> bindings = new Dictionary<Type, InjectionBinding>();

        public InjectionBinding Bind<T>()
        {
            InjectionBinding binding = new InjectionBinding();
            bindings[typeof(T)] = binding;
            return binding;
        }

        /// <summary>Fills target's [Inject] members from the bindings; unbound ones stay as they are.</summary>
        public void Inject(object target) => Inject(target, Type.EmptyTypes, Array.Empty<object>());

        /// <summary>
        /// Fills target's [Inject] members (the class's own first, then its bases'): each takes the
        /// first unused value whose type fits (values[i] is of types[i]), else the first used one
        /// that fits, else the binding of its type.
        /// </summary>
        public void Inject(object target, Type[] types, object[] values)
        {
            bool[] used = new bool[values.Length];
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                foreach (MemberInfo member in type.GetMembers(Members))
                {
                    Type memberType = (member as PropertyInfo)?.PropertyType ?? (member as FieldInfo)?.FieldType;
                    if (memberType == null || !member.IsDefined(typeof(Inject), true)) continue;
                    int index = -1;
                    for (int i = 0; i < 2 * types.Length && index < 0; i++)
                    {
                        if ((i >= types.Length || !used[i]) && memberType.IsAssignableFrom(types[i % types.Length])) index = i % types.Length;
                    }
                    if (index < 0 && !bindings.ContainsKey(memberType)) continue;
                    object value = index >= 0 ? values[index] : bindings[memberType].Value;
                    if (index >= 0) used[index] = true;
                    if (member is PropertyInfo property) property.SetValue(target, value);
                    else ((FieldInfo)member).SetValue(target, value);
                }
            }
        }
    }
}
