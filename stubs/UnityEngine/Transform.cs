// Stand-in for UnityEngine.Transform (not the engine): position and scale go through the parents; rotation
// is kept but not applied.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles;

        public Transform parent { get { return _parent; } }
        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>Keeps the world position, as Unity does by default.</summary>
        public void SetParent(Transform p)
        {
            Vector3 world = position;
            Attach(p);
            position = world;
            Engine.Awaken(gameObject);
        }

        internal void Attach(Transform p)
        {
            if (_parent != null)
            {
                _parent.children.Remove(this);
            }
            _parent = p;
            if (p != null)
            {
                p.children.Add(this);
            }
        }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
            set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        /// <summary>
        /// Unity's TransformVector applies each parent's rotation as well as its scale. This stub
        /// multiplies only the scales up the parent chain, so a rotated parent gives a different
        /// result than in Unity.
        /// </summary>
        public Vector3 TransformVector(Vector3 v)
        {
            Vector3 scaled = new Vector3(v.x * localScale.x, v.y * localScale.y, v.z * localScale.z);
            return _parent == null ? scaled : _parent.TransformVector(scaled);
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            return position + TransformVector(p);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 d = (_parent == null ? p : _parent.InverseTransformPoint(p)) - localPosition;
            return new Vector3(Divide(d.x, localScale.x), Divide(d.y, localScale.y), Divide(d.z, localScale.z));
        }

        static float Divide(float a, float b)
        {
            return b == 0 ? 0 : a / b;
        }
    }
}
