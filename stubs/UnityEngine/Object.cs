// Stands in for the Unity engine: Object, GameObject, Component, Behaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    internal string _name = "";
    internal bool _destroyed;

    public string name
    {
        get { return this is Component c ? c.gameObject._name : _name; }
        set { if (this is Component c) c.gameObject._name = value; else _name = value; }
    }

    /// <summary>
    /// Gives the bare type name, as in "Player (Camera)"; Unity prints the name with its namespace,
    /// as in "Player (UnityEngine.Camera)".
    /// </summary>
    public override string ToString() { return name + " (" + GetType().Name + ")"; }

    // A destroyed object equals null, as in the engine.
    public static bool operator ==(Object a, Object b)
    {
        bool aNull = (object)a == null || a._destroyed, bNull = (object)b == null || b._destroyed;
        return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
    }
    public static bool operator !=(Object a, Object b) { return !(a == b); }
    public static implicit operator bool(Object o) { return o != null; }
    public override bool Equals(object other) { return other is Object ? ReferenceEquals(this, other) : other == null && _destroyed; }
    public override int GetHashCode() { return base.GetHashCode(); }

    public static Object Instantiate(Object original) { return Clone(original); }

    // Clones the hierarchy of a GameObject (or of a component's object) and points the clones'
    // references into the original hierarchy, also inside arrays and lists, at their clones.
    private static Object Clone(Object original)
    {
        // A null original fails here with a NullReferenceException, and an Object that is neither
        // GameObject nor Component fails with an InvalidCastException; Unity throws
        // ArgumentException for null and clones other Objects, such as materials, as well.
        GameObject source = original as GameObject ?? ((Component)original).gameObject;
        var map = new Dictionary<Object, Object>();
        GameObject copy = CloneTree(source, map);
        copy._name = source._name + "(Clone)";
        copy._asset = false;
        copy._transform._parent = null;
        copy._transform.localPosition = source._transform.position;
        copy._transform.localRotation = source._transform.rotation;
        foreach (Component c in map.Values.OfType<Component>().ToList())
        {
            Remap(c, map);
        }
        Engine.Sync(copy);
        return map[original];
    }

    private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
    {
        var go = (GameObject)source.MemberwiseClone();
        go._components = new List<Component>();
        go._live = false;
        map[source] = go;
        Engine.Objects.Add(go);
        foreach (Component c in source._components)
        {
            // MemberwiseClone copies every field, including private ones that are not serialized;
            // Unity's Instantiate copies only serialized fields and leaves the others as a freshly
            // created component has them.
            var cc = (Component)c.MemberwiseClone();
            cc._gameObject = go;
            cc.OnCloned();
            go._components.Add(cc);
            map[c] = cc;
        }
        go._transform = (Transform)map[source._transform];
        foreach (Transform child in source._transform._children)
        {
            GameObject cc = CloneTree(child.gameObject, map);
            cc._transform._parent = go._transform;
            go._transform._children.Add(cc._transform);
        }
        return go;
    }

    private static void Remap(Component c, Dictionary<Object, Object> map)
    {
        for (Type type = c.GetType(); type.Namespace != "UnityEngine"; type = type.BaseType)
        {
            foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                object value = f.GetValue(c);
                if (value is Object o && map.ContainsKey(o))
                {
                    f.SetValue(c, map[o]);
                }
                else if (value is Array array)
                {
                    var copy = (Array)array.Clone();
                    for (int i = 0; i < copy.Length; i++)
                    {
                        copy.SetValue(Mapped(copy.GetValue(i), map), i);
                    }
                    f.SetValue(c, copy);
                }
                else if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
                {
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object e in list)
                    {
                        copy.Add(Mapped(e, map));
                    }
                    f.SetValue(c, copy);
                }
            }
        }
    }

    private static object Mapped(object e, Dictionary<Object, Object> map)
    {
        return e is Object o && map.ContainsKey(o) ? map[o] : e;
    }

    public static void Destroy(Object obj)
    {
        if ((object)obj != null)
        {
            Engine.Doomed.Add(obj);
        }
    }

    public static T[] FindObjectsOfType<T>() where T : Object
    {
        // FindObjectsOfType<GameObject> gives an empty array here, since only components are
        // searched; in Unity it returns the active GameObjects.
        return Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g._components.OfType<T>()).ToArray();
    }
}

public sealed class GameObject : Object
{
    internal List<Component> _components = new List<Component>();
    internal Transform _transform;
    internal bool _activeSelf = true;
    internal bool _live = true;
    internal bool _asset;

    public GameObject(string name, params Type[] components)
    {
        _name = name;
        _transform = new Transform();
        _transform._gameObject = this;
        _components.Add(_transform);
        Engine.Objects.Add(this);
        foreach (Type t in components)
        {
            AddComponent(t);
        }
    }

    public Transform transform { get { return _transform; } }
    public GameObject gameObject { get { return this; } }
    /// <summary>
    /// Any string is accepted here; Unity throws when the tag is not defined in the project's tags.
    /// </summary>
    public string tag { get; set; } = "Untagged";
    public int layer { get; set; }
    public bool activeSelf { get { return _activeSelf; } }
    public bool activeInHierarchy
    {
        get { return _activeSelf && !_asset && !_destroyed && (_transform._parent == null || _transform._parent.gameObject.activeInHierarchy); }
    }

    public void SetActive(bool value)
    {
        if (_activeSelf != value)
        {
            _activeSelf = value;
            Engine.Sync(this);
        }
    }

    public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
    public Component AddComponent(Type componentType)
    {
        var c = (Component)Activator.CreateInstance(componentType, true);
        c._gameObject = this;
        _components.Add(c);
        if (_live && c is MonoBehaviour m)
        {
            Engine.Wake(m);
        }
        return c;
    }

    public T GetComponent<T>() { return _components.OfType<T>().FirstOrDefault(); }
    public Component GetComponent(Type type) { return _components.FirstOrDefault(type.IsInstanceOfType); }
    public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
    public T[] GetComponentsInChildren<T>(bool includeInactive)
    {
        var found = new List<T>();
        if (includeInactive || activeInHierarchy)
        {
            found.AddRange(_components.OfType<T>());
            foreach (Transform child in _transform._children)
            {
                found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
            }
        }
        return found.ToArray();
    }

    // Finds an active object by name, or by a path of names ("a/b").
    public static GameObject Find(string name)
    {
        int slash = name.IndexOf('/');
        foreach (GameObject g in Engine.Objects.Where(o => o.activeInHierarchy && o._name == (slash < 0 ? name : name.Substring(0, slash))))
        {
            Transform t = slash < 0 ? g._transform : g._transform.Find(name.Substring(slash + 1));
            if (t != null && t.gameObject.activeInHierarchy)
            {
                return t.gameObject;
            }
        }
        return null;
    }
}

public class Component : Object
{
    internal GameObject _gameObject;

    public GameObject gameObject { get { return _gameObject; } }
    public Transform transform { get { return _gameObject._transform; } }
    public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }

    internal virtual void OnCloned() { }

    public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
    public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
    public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(); }
    public T[] GetComponentsInChildren<T>(bool includeInactive) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
    internal T[] GetComponents<T>() { return _gameObject._components.OfType<T>().ToArray(); }
    internal T GetComponentInParent<T>()
    {
        T c = GetComponent<T>();
        return c != null || transform._parent == null ? c : transform._parent.GetComponentInParent<T>();
    }
}

public class Behaviour : Component
{
    /// <summary>
    /// There is no enabled flag here, so this is true whenever the object is active in the
    /// hierarchy; Unity also requires the component to be enabled.
    /// </summary>
    public bool isActiveAndEnabled { get { return _gameObject.activeInHierarchy; } }
}
