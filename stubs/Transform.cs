// Stand-in for the engine's Transform (namespace UnityEngine): position and rotation in a
// hierarchy with no scale. A child keeps its place relative to its parent and moves with it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        Transform parent_transform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get => parent_transform == null ? localPosition : parent_transform.position + parent_transform.rotation * localPosition;
            set => localPosition = parent_transform == null ? value : Quaternion.Inverse(parent_transform.rotation) * (value - parent_transform.position);
        }

        public Quaternion rotation
        {
            get => parent_transform == null ? localRotation : parent_transform.rotation * localRotation;
            set => localRotation = parent_transform == null ? value : Quaternion.Inverse(parent_transform.rotation) * value;
        }

        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value.x, value.y, value.z); }

        /// <summary>Setting the parent keeps the world position and rotation; null detaches.</summary>
        public Transform parent
        {
            get => parent_transform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                SetParentLocal(value);
                position = p;
                rotation = r;
                Engine.Refresh(gameObject);
            }
        }

        internal void SetParentLocal(Transform value)
        {
            parent_transform?.children.Remove(this);
            parent_transform = value;
            value?.children.Add(this);
        }

        public Transform root => parent_transform == null ? this : parent_transform.root;

        /// <summary>This transform first, then its children depth first.</summary>
        internal IEnumerable<Transform> Hierarchy() => new[] { this }.Concat(children.ToList().SelectMany(c => c.Hierarchy()));

        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 worldPosition)
        {
            if (worldPosition != position) rotation = Quaternion.LookRotation(worldPosition - position);
        }
    }
}
