// Stand-in for the Unity engine's Object: the base of game objects, components and assets. A
// destroyed object compares equal to null, as in Unity; Instantiate copies a hierarchy (see
// Cloning.cs); Destroy takes effect at the end of the frame.
using System;

namespace UnityEngine
{
    public class Object
    {
        static long nextId;
        internal readonly long m_Id = ++nextId;       // creation order
        internal string m_Name = "";
        internal bool m_Destroyed;

        public virtual string name { get => m_Name; set => m_Name = value; }

        static bool IsNull(Object o) => o is null || o.m_Destroyed;

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && m_Destroyed;
        public override int GetHashCode() => m_Id.GetHashCode();
        public override string ToString() => m_Destroyed ? "null" : name + " (" + GetType().FullName + ")";

        public static Object Instantiate(Object original) => Cloning.Instantiate(original, null, false, default);
        public static Object Instantiate(Object original, Transform parent) => Cloning.Instantiate(original, parent, false, default);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloning.Instantiate(original, null, true, position);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => Cloning.Instantiate(original, parent, true, position);
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Instantiate((Object)original, position, rotation, parent);

        /// <summary>Marks the object for destruction at the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.Destroy(obj);

        /// <summary>Keeps the root of the object's hierarchy when a scene is switched.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.m_DontDestroy = true;
        }
    }
}
