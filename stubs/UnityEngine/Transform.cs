// Stand-in for the Unity engine (not Unity's code): Transform and RectTransform.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentRaw;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        internal void SetParentRaw(Transform p)
        {
            if (parentRaw != null) parentRaw.children.Remove(this);
            parentRaw = p;
            if (p != null) p.children.Add(this);
        }

        /// <summary>Setting the parent keeps the world position and rotation, as in Unity.</summary>
        public Transform parent
        {
            get { return parentRaw; }
            set
            {
                Vector3 pos = position;
                Quaternion rot = rotation;
                SetParentRaw(value);
                position = pos;
                rotation = rot;
            }
        }

        public Vector3 lossyScale
        {
            get { return parentRaw == null ? localScale : Vector3.Scale(parentRaw.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return parentRaw == null ? localPosition : parentRaw.position + parentRaw.rotation * Vector3.Scale(parentRaw.lossyScale, localPosition); }
            set
            {
                if (parentRaw == null) { localPosition = value; return; }
                Vector3 s = parentRaw.lossyScale, p = Quaternion.Inverse(parentRaw.rotation) * (value - parentRaw.position);
                localPosition = new Vector3(p.x / s.x, p.y / s.y, p.z / s.z);
            }
        }

        public Quaternion rotation
        {
            get { return parentRaw == null ? localRotation : parentRaw.rotation * localRotation; }
            set { localRotation = parentRaw == null ? value : Quaternion.Inverse(parentRaw.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        public void Translate(float x, float y, float z) { position += rotation * new Vector3(x, y, z); }

        public void LookAt(Vector3 target) { LookAt(target, Vector3.up); }

        /// <summary>
        /// The up argument is ignored, since LookRotation gets only the direction, whereas Unity
        /// turns the transform's up toward it.
        /// </summary>
        public void LookAt(Vector3 target, Vector3 up)
        {
            Vector3 dir = target - position;
            if (dir.magnitude > 1e-6f) rotation = Quaternion.LookRotation(dir);
        }
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }
        public Vector2 anchorMin, anchorMax = Vector2.one, offsetMin, offsetMax;

        /// <summary>
        /// Only offsetMax moves, so the size grows from offsetMin whatever the pivot or anchors,
        /// whereas Unity resizes around the pivot and counts the anchor spread.
        /// </summary>
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            if (axis == Axis.Horizontal) offsetMax.x = offsetMin.x + size;
            else offsetMax.y = offsetMin.y + size;
        }
    }
}
