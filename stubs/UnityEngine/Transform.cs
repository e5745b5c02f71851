// Stand-in for the Unity engine: Transform and RectTransform (hierarchy, local and world placement, UI rects).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        // Setting the parent keeps the world position, rotation and scale, as in Unity.
        public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            Engine.ChangeActivity(gameObject, () => SetParentRaw(p, -1));
            if (!worldPositionStays) return;
            position = wp;
            rotation = wr;
            Vector3 ps = p is null ? Vector3.one : p.lossyScale;
            localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
        }

        internal void SetParentRaw(Transform p, int index)
        {
            if (parentTransform is object) parentTransform.children.Remove(this);
            parentTransform = p;
            if (p is null) return;
            if (index < 0) p.children.Add(this); else p.children.Insert(index, this);
        }

        internal Transform Root()
        {
            Transform t = this;
            while (t.parentTransform is object) t = t.parentTransform;
            return t;
        }

        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

        public Vector3 position
        {
            get { return parentTransform is null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform is null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform is null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        /// <summary>
        /// Scales multiply axis by axis and ignore rotation. Under a rotated parent with
        /// non-uniform scale, this can differ from Unity's lossyScale, which Unity derives from the
        /// full world matrix.
        /// </summary>
        internal Vector3 lossyScale
        {
            get { return parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 inParent = localRotation * Vector3.Scale(localScale, p) + localPosition;
            return parentTransform is null ? inParent : parentTransform.TransformPoint(inParent);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (parentTransform is object) p = parentTransform.InverseTransformPoint(p);
            Vector3 q = Quaternion.Inverse(localRotation) * (p - localPosition);
            return new Vector3(Div(q.x, localScale.x), Div(q.y, localScale.y), Div(q.z, localScale.z));
        }

        // Both in the object's own space: Translate along its axes, Rotate by Euler degrees.
        public void Translate(Vector3 translation) { position += rotation * translation; }
        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z); }

        // Over a copy, so the loop body may destroy or move children.
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        static readonly Vector2 half = new Vector2(0.5f, 0.5f);
        Vector2 min = half, max = half, pivotPoint = half;

        public Vector2 sizeDelta = new Vector2(100, 100);

        // Changing anchors or pivot keeps anchoredPosition, as in Unity.
        public Vector2 anchorMin { get { return min; } set { Vector2 a = anchoredPosition; min = value; anchoredPosition = a; } }
        public Vector2 anchorMax { get { return max; } set { Vector2 a = anchoredPosition; max = value; anchoredPosition = a; } }
        public Vector2 pivot { get { return pivotPoint; } set { Vector2 a = anchoredPosition; pivotPoint = value; anchoredPosition = a; } }

        public Rect rect
        {
            get
            {
                Rect p = parent is RectTransform prt ? prt.rect : new Rect();
                var size = new Vector2(sizeDelta.x + (max.x - min.x) * p.width, sizeDelta.y + (max.y - min.y) * p.height);
                return new Rect(-pivotPoint.x * size.x, -pivotPoint.y * size.y, size.x, size.y);
            }
        }

        // The anchor reference point in the parent's space (the parent rect's origin when it is no RectTransform).
        Vector2 AnchorPoint()
        {
            if (!(parent is RectTransform prt)) return Vector2.zero;
            Rect p = prt.rect;
            return new Vector2(p.x + Mathf.Lerp(min.x, max.x, pivotPoint.x) * p.width, p.y + Mathf.Lerp(min.y, max.y, pivotPoint.y) * p.height);
        }

        public Vector2 anchoredPosition
        {
            get { return (Vector2)localPosition - AnchorPoint(); }
            set { Vector2 a = AnchorPoint(); localPosition = new Vector3(value.x + a.x, value.y + a.y, localPosition.z); }
        }

        public Vector3 anchoredPosition3D
        {
            get { Vector2 a = anchoredPosition; return new Vector3(a.x, a.y, localPosition.z); }
            set { anchoredPosition = value; localPosition = new Vector3(localPosition.x, localPosition.y, value.z); }
        }
    }
}
