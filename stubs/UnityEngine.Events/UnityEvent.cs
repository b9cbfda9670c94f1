// Stand-in for the Unity engine's UnityEvent and UnityAction: a list of listeners invoked in order.
// Instantiate copies an event with its listeners, pointing listeners whose target is a script or
// object inside the copied hierarchy at the copy (as Unity does for inspector-wired events).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> m_Listeners = new List<Delegate>();

        internal UnityEventBase CloneRemapped(Func<object, object> remap)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (Delegate d in m_Listeners)
            {
                object target = d.Target == null ? null : remap(d.Target);
                copy.m_Listeners.Add(target != null && !ReferenceEquals(target, d.Target)
                    ? Delegate.CreateDelegate(d.GetType(), target, d.Method)
                    : d);
            }
            return copy;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => m_Listeners.Add(call);
        public void Invoke()
        {
            foreach (Delegate d in m_Listeners.ToArray()) ((UnityAction)d)();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => m_Listeners.Add(call);
        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in m_Listeners.ToArray()) ((UnityAction<T0>)d)(arg0);
        }
    }
}
