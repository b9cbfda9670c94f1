// Stand-in for the Unity engine's Component and Behaviour: a part attached to a GameObject, with the
// GameObject's searches forwarded; Behaviour adds the enabled flag (OnEnable/OnDisable on change).
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject.m_Transform;
        public override string name { get => m_GameObject != null ? m_GameObject.name : m_Name; set { if (m_GameObject != null) m_GameObject.name = value; else m_Name = value; } }
        public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }
        public bool CompareTag(string tag) => m_GameObject.CompareTag(tag);

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
        /// <summary>
        /// These searches include inactive GameObjects. Unity's GetComponentInChildren and
        /// GetComponentsInChildren skip them unless includeInactive is passed as true.
        /// </summary>
        public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour mb && m_GameObject != null)
                    Engine.RefreshList(new System.Collections.Generic.List<MonoBehaviour> { mb });
            }
        }
    }
}
