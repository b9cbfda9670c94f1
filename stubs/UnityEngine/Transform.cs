// Stand-in for the Unity engine's Transform and RectTransform, without rotation: world position =
// parent position + parent lossyScale * localPosition (component-wise), lossyScale = parent
// lossyScale * localScale. Children are kept in the order they were parented.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Vector3 m_LocalPosition;
        internal Vector3 m_LocalScale = Vector3.one;
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();

        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }

        public Vector3 lossyScale => m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);

        public Vector3 position
        {
            get => m_Parent == null ? m_LocalPosition : m_Parent.position + Vector3.Scale(m_Parent.lossyScale, m_LocalPosition);
            set => m_LocalPosition = m_Parent == null ? value : Divide(value - m_Parent.position, m_Parent.lossyScale);
        }

        static float Div(float a, float b) => b == 0f ? 0f : a / b;
        static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z));

        public Transform parent { get => m_Parent; set => SetParent(value, true); }
        public Transform root => m_Parent == null ? this : m_Parent.root;
        public int childCount => m_Children.Count;
        public Transform GetChild(int index) => m_Children[index];

        public void SetParent(Transform parent) => SetParent(parent, true);

        /// <summary>With worldPositionStays the world position and scale are kept (local values recomputed).</summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            SetParentRaw(parent);
            if (worldPositionStays)
            {
                m_LocalScale = m_Parent == null ? scale : Divide(scale, m_Parent.lossyScale);
                position = pos;
            }
            Engine.Refresh(m_GameObject);
        }

        internal void SetParentRaw(Transform parent)
        {
            if (m_Parent == parent) return;
            m_Parent?.m_Children.Remove(this);
            m_Parent = parent;
            parent?.m_Children.Add(this);
        }

        /// <summary>Moves by v in world units (no rotation; scale is ignored as in Unity's self space).</summary>
        public void Translate(Vector3 translation) => position = position + translation;
    }

    /// <summary>
    /// The UI transform. Setting offsetMin/offsetMax places a page: localPosition.x = offsetMin.x and
    /// sizeDelta.x = offsetMax.x - offsetMin.x, so pages laid out by offsets lie side by side.
    /// rect.size is sizeDelta.
    /// </summary>
    public sealed class RectTransform : Transform
    {
        internal Vector2 m_OffsetMin, m_OffsetMax;

        public Vector2 anchorMin { get; set; }
        public Vector2 anchorMax { get; set; }
        public Vector2 sizeDelta { get; set; }

        public Vector2 offsetMin
        {
            get => m_OffsetMin;
            set { m_OffsetMin = value; Place(); }
        }
        public Vector2 offsetMax
        {
            get => m_OffsetMax;
            set { m_OffsetMax = value; Place(); }
        }
        void Place()
        {
            m_LocalPosition.x = m_OffsetMin.x;
            sizeDelta = new Vector2(m_OffsetMax.x - m_OffsetMin.x, sizeDelta.y);
        }

        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);

        internal void CopyRectFrom(RectTransform o)
        {
            anchorMin = o.anchorMin; anchorMax = o.anchorMax; sizeDelta = o.sizeDelta;
            m_OffsetMin = o.m_OffsetMin; m_OffsetMax = o.m_OffsetMax;
        }
    }
}
