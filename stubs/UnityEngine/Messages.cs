// Stand-in for the Unity engine's script messaging: finds a script's Awake, OnEnable, Start,
// FixedUpdate, Update, OnDisable, OnDestroy and OnTriggerEnter2D by name (any access, declared in
// the class or a base class; overrides win), caches them per type, and calls them. An exception in a message is
// logged and the engine carries on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        internal sealed class Set
        {
            public MethodInfo Awake, OnEnable, OnDisable, OnDestroy, Start, Update, FixedUpdate, OnTriggerEnter2D;
        }

        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, Set> s_Cache = new Dictionary<Type, Set>();

        internal static Set For(MonoBehaviour mb)
        {
            Type type = mb.GetType();
            if (!s_Cache.TryGetValue(type, out Set set))
            {
                set = new Set
                {
                    Awake = Find(type, "Awake"),
                    OnEnable = Find(type, "OnEnable"),
                    OnDisable = Find(type, "OnDisable"),
                    OnDestroy = Find(type, "OnDestroy"),
                    Start = Find(type, "Start"),
                    Update = Find(type, "Update"),
                    FixedUpdate = Find(type, "FixedUpdate"),
                    OnTriggerEnter2D = Find(type, "OnTriggerEnter2D", typeof(Collider2D)),
                };
                s_Cache[type] = set;
            }
            return set;
        }

        static MethodInfo Find(Type type, string name, params Type[] args)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, Flags, null, args, null);
                if (m != null) return m;
            }
            return null;
        }

        internal static void Call(MonoBehaviour mb, MethodInfo method, params object[] args)
        {
            if (method == null) return;
            try { method.Invoke(mb, args); }
            catch (TargetInvocationException e) { Engine.LogException(e.InnerException ?? e); }
        }

        /// <summary>Calls the coroutine method of that name (with one argument if given) and returns its iterator.</summary>
        internal static IEnumerator InvokeCoroutineMethod(MonoBehaviour mb, string name, object value)
        {
            for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name != name || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    object[] args;
                    if (ps.Length == 0) args = null;
                    else if (ps.Length == 1)
                    {
                        object v = value;
                        Type pt = ps[0].ParameterType;
                        if (v != null && !pt.IsInstanceOfType(v) && v is IConvertible) v = Convert.ChangeType(v, pt);
                        args = new[] { v };
                    }
                    else continue;
                    try { return (IEnumerator)m.Invoke(mb, args); }
                    catch (TargetInvocationException e) { Engine.LogException(e.InnerException ?? e); return null; }
                }
            }
            Engine.LogError("Coroutine '" + name + "' couldn't be started!");
            return null;
        }
    }
}
