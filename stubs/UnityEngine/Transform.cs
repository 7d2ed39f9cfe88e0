// Stand-in for the Unity engine: the hierarchy half of Transform (parent, children, Find by path,
// sibling order). Positions and rotations are in TransformSpatial.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Transform : IEnumerable
    {
        [NonSerialized] internal Transform m_Parent;
        [NonSerialized] internal List<Transform> m_Children = new List<Transform>();

        public Transform parent { get { return m_Parent; } set { SetParent(value); } }
        public int childCount { get { return m_Children.Count; } }

        public void SetParent(Transform p) { SetParent(p, true); }

        // worldPositionStays：世界位置和朝向不变
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            bool was = gameObject.activeInHierarchy;
            Link(p);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
            if (gameObject.activeInHierarchy != was) gameObject.Activate(!was);
        }

        internal void Link(Transform p)
        {
            if (m_Parent != null) m_Parent.m_Children.Remove(this);
            m_Parent = p;
            if (p != null) p.m_Children.Add(this);
        }

        // 换成 t（RectTransform）：本地值、父亲、孩子都留下
        internal void ReplaceBy(Transform t)
        {
            Object.CopyFields(this, t, new Dictionary<Object, Object>());
            if (m_Parent != null) m_Parent.m_Children[m_Parent.m_Children.IndexOf(this)] = t;
            t.m_Parent = m_Parent;
            t.m_Children = m_Children;
            foreach (Transform child in m_Children) child.m_Parent = t;
            destroyed = true;
        }

        public Transform GetChild(int index) { return m_Children[index]; }

        // 路径 "a/b/c"，只找直接孩子，失活的也算
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                t = t.m_Children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public void SetAsLastSibling()
        {
            if (m_Parent == null) return;
            m_Parent.m_Children.Remove(this);
            m_Parent.m_Children.Add(this);
        }

        /// <summary>
        /// The children are copied before enumeration, so moving or destroying children inside a
        /// foreach skips none of them. Unity's enumerator reads each child by index as it goes, so
        /// such changes shift the rest.
        /// </summary>
        public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }
    }
}
