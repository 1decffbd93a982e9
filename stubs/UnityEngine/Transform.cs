// Stands in for the Unity engine: Transform and its hierarchy.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component, IEnumerable
{
    internal Transform _parent;
    internal List<Transform> _children = new List<Transform>();
    private Vector3 _localPosition;
    private Quaternion _localRotation = Quaternion.identity;
    private Vector3 _localScale = Vector3.one;

    internal Transform() { }

    public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
    public Quaternion localRotation { get { return _localRotation; } set { _localRotation = Quaternion.Normalize(value); } }
    public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }

    public Vector3 position
    {
        get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
        set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
    }

    public Quaternion rotation
    {
        get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
        set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
    }

    /// <summary>
    /// Scales are multiplied axis by axis and rotation is ignored, so under a rotated parent with
    /// non-uniform scale this differs from Unity, which derives lossyScale from the world matrix.
    /// </summary>
    public Vector3 lossyScale { get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); } }
    public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

    public Transform parent { get { return _parent; } set { SetParent(value, true); } }
    public int childCount { get { return _children.Count; } }
    public Transform GetChild(int index) { return _children[index]; }
    /// <summary>
    /// Enumerates a copy of the children, so reparenting inside the loop skips none, whereas
    /// Unity's enumerator reads the live children by index.
    /// </summary>
    public IEnumerator GetEnumerator() { return _children.ToArray().GetEnumerator(); }

    public void SetParent(Transform parent, bool worldPositionStays)
    {
        for (Transform p = parent; p != null; p = p._parent)
        {
            if (p == this)
            {
                return;
            }
        }
        Vector3 pos = position, scale = lossyScale;
        Quaternion rot = rotation;
        _parent?._children.Remove(this);
        _parent = parent;
        parent?._children.Add(this);
        if (worldPositionStays)
        {
            position = pos;
            rotation = rot;
            _localScale = parent == null ? scale : Divide(scale, parent.lossyScale);
        }
        Engine.Sync(gameObject);
    }

    // Finds a child by name, or by a path of names ("a/b"), inactive ones too.
    public Transform Find(string n)
    {
        Transform t = this;
        foreach (string part in n.Split('/'))
        {
            t = t._children.Find(c => c.gameObject._name == part);
            if (t == null)
            {
                return null;
            }
        }
        return t;
    }

    public Vector3 TransformPoint(Vector3 p)
    {
        Vector3 local = _localPosition + _localRotation * Vector3.Scale(_localScale, p);
        return _parent == null ? local : _parent.TransformPoint(local);
    }

    public Vector3 InverseTransformPoint(Vector3 p)
    {
        Vector3 local = _parent == null ? p : _parent.InverseTransformPoint(p);
        return Divide(Quaternion.Inverse(_localRotation) * (local - _localPosition), _localScale);
    }

    internal override void OnCloned()
    {
        _children = new List<Transform>();
    }

    private static Vector3 Divide(Vector3 a, Vector3 b)
    {
        return new Vector3(b.x != 0f ? a.x / b.x : 0f, b.y != 0f ? a.y / b.y : 0f, b.z != 0f ? a.z / b.z : 0f);
    }
}
