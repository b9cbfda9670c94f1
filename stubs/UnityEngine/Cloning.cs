// Stand-in for the Unity engine's Instantiate: a deep copy of a GameObject hierarchy. The root is
// named "<name>(Clone)", children keep their names; each component is made anew (field
// initialisers run) and gets the original's serialized fields (public or [SerializeField], not
// static, [NonSerialized], delegates or dictionaries). References to objects inside the copied
// hierarchy are pointed at their copies, also inside arrays, lists, [Serializable] values and
// UnityEvent listeners; other references stay. An active copy is woken (Awake, OnEnable) before
// Instantiate returns, unless a scene is being built.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Cloning
    {
        internal static Object Instantiate(Object original, Transform parent, bool hasPosition, Vector3 position)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // Anything other than a GameObject or a component is refused here, while Unity's
            // Instantiate also copies other Objects such as a ScriptableObject.
            if (source == null) throw new ArgumentException("Only GameObjects and components can be instantiated here.");

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy;
            Engine.s_Suspend++;
            try
            {
                copy = CopyTree(source, map);
                copy.m_Name = source.m_Name + "(Clone)";
                foreach (var pair in map)
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);

                Transform t = copy.m_Transform;
                if (parent != null)
                {
                    // local values of the original are kept (position given: placed there in world space)
                    t.SetParentRaw(parent);
                    if (hasPosition) t.position = position;
                }
                else
                {
                    t.m_LocalPosition = hasPosition ? position : source.m_Transform.position;
                }
            }
            finally { Engine.s_Suspend--; }

            Engine.Refresh(copy);
            return original is GameObject ? copy : map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.m_Name, src.m_Transform is RectTransform ? new[] { typeof(RectTransform) } : null)
            {
                tag = src.tag,
                layer = src.layer,
                m_ActiveSelf = src.m_ActiveSelf,
            };
            map[src] = go;
            Transform st = src.m_Transform, dt = go.m_Transform;
            map[st] = dt;
            dt.m_LocalPosition = st.m_LocalPosition;
            dt.m_LocalScale = st.m_LocalScale;
            if (st is RectTransform sr) ((RectTransform)dt).CopyRectFrom(sr);

            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(nc);
                if (c is Behaviour b) ((Behaviour)nc).m_Enabled = b.m_Enabled;
                map[c] = nc;
            }
            foreach (Transform child in st.m_Children)
            {
                if (child.m_GameObject.m_Destroyed) continue;
                GameObject cc = CopyTree(child.m_GameObject, map);
                cc.m_Transform.SetParentRaw(dt);
            }
            return go;
        }

        // ---- serialized fields ----

        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
        static readonly HashSet<Type> s_Stop = new HashSet<Type> { typeof(MonoBehaviour), typeof(Behaviour), typeof(Component), typeof(Object), typeof(object), typeof(ValueType) };

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
                f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        /// <summary>The fields Unity would serialize: public or [SerializeField], of a serializable type, up the class chain.</summary>
        internal static FieldInfo[] SerializedFields(Type type)
        {
            if (s_Fields.TryGetValue(type, out FieldInfo[] fields)) return fields;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && !s_Stop.Contains(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!IsSerializable(f.FieldType)) continue;
                    list.Add(f);
                }
            }
            return s_Fields[type] = list.ToArray();
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t) || typeof(UnityEventBase).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || typeof(IDictionary).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsGenericType) return false;
            if (t.Namespace == "UnityEngine" && t.IsValueType) return true;   // Vector3, Color, ...
            if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
            return t.IsSerializable;                                            // [Serializable] class or struct
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                // A null array, List or [Serializable] class field stays null in the copy; Unity
                // cannot serialize null for these, so its copy gets an empty array or list or a
                // new default instance instead.
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object m) ? m : o;
                case string _: return value;
                case UnityEventBase e: return e.CloneRemapped(target => target is Object to && map.TryGetValue(to, out Object mt) ? mt : target);
                case Array a:
                {
                    Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
                    return na;
                }
                case IList l when value.GetType().IsGenericType:
                {
                    var nl = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in l) nl.Add(CopyValue(item, map));
                    return nl;
                }
            }
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum) return value;
            if (t.IsValueType)
            {
                object box = value;   // already a boxed copy
                foreach (FieldInfo f in SerializedFields(t)) f.SetValue(box, CopyValue(f.GetValue(box), map));
                return box;
            }
            object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true)
                : RuntimeHelpers.GetUninitializedObject(t);
            CopyFields(value, copy, map);
            return copy;
        }
    }
}
