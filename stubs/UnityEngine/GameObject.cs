// Stand-in for the Unity engine's GameObject: name, tag, layer, active flag, the component list and
// the component searches (self first, then children depth first, inactive ones included; T may be
// an interface). A GameObject is a scene object unless it lies under an EngineHost.Prefab root.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_PrefabRoot;      // set by EngineHost.Prefab
        internal bool m_DontDestroy;     // set by DontDestroyOnLoad on the root

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, null) { }
        public GameObject(string name, params Type[] components)
        {
            m_Name = name;
            bool rect = components != null && Array.IndexOf(components, typeof(RectTransform)) >= 0;
            m_Transform = rect ? new RectTransform() : new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            Engine.Register(this);
            if (components != null)
                foreach (Type t in components)
                    if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool CompareTag(string tag) => this.tag == tag;

        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy => m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.m_GameObject.activeInHierarchy);
        internal bool IsAsset => m_Transform.root.m_GameObject.m_PrefabRoot;

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is MonoBehaviour mb) Engine.RefreshList(new List<MonoBehaviour> { mb });
            return c;
        }

        /// <summary>Adds a component without waking it (used by AddComponent and Instantiate).</summary>
        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
            Engine.Register(c);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
                if (!c.m_Destroyed && c is T t) return t;
            return default;
        }
        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in m_Components)
                if (!c.m_Destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }
        /// <summary>
        /// Inactive children are searched here and in GetComponentsInChildren, and so is this
        /// GameObject when it is inactive. Unity's overloads without includeInactive skip inactive
        /// GameObjects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in m_Transform.m_Children)
            {
                found = child.m_GameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default;
        }
        public T[] GetComponentsInChildren<T>()
        {
            var list = new List<T>();
            CollectInChildren(list);
            return list.ToArray();
        }
        internal void CollectInChildren<T>(List<T> list)
        {
            foreach (Component c in m_Components)
                if (!c.m_Destroyed && c is T t) list.Add(t);
            foreach (Transform child in m_Transform.m_Children)
                child.m_GameObject.CollectInChildren(list);
        }
    }
}
