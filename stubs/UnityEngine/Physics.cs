// Stands in for the Unity engine: colliders, Rigidbody, triggers and Physics.Raycast.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public struct RaycastHit
{
    public Vector3 point { get; set; }
    public float distance { get; set; }
    public Collider collider { get; internal set; }
    public Transform transform { get { return collider != null ? collider.transform : null; } }
}

// Colliders are axis-aligned here: a sphere (radius) or a box (half extents) around a centre.
public abstract class Collider : Component
{
    public bool enabled { get; set; } = true;
    public bool isTrigger { get; set; }
    public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

    internal Vector3 WorldCenter { get { return transform.TransformPoint(Center); } }
    internal abstract Vector3 Center { get; }
    internal abstract bool IsSphere { get; }
    internal abstract Vector3 Extents { get; }

    public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
    {
        hitInfo = default(RaycastHit);
        Vector3 o = ray.origin - WorldCenter, d = ray.direction;
        float t;
        if (IsSphere)
        {
            float r = Extents.x, b = Vector3.Dot(o, d), c = o.sqrMagnitude - r * r, disc = b * b - c;
            if (c <= 0f || b > 0f || disc < 0f)
            {
                return false;
            }
            t = -b - Mathf.Sqrt(disc);
        }
        else if (!Physics.Slab(o, d, Extents, maxDistance, out t, out int axis) || axis < 0)
        {
            return false;
        }
        if (t > maxDistance)
        {
            return false;
        }
        hitInfo = new RaycastHit { point = ray.GetPoint(t), distance = t, collider = this };
        return true;
    }
}

public class SphereCollider : Collider
{
    public Vector3 center { get; set; }
    public float radius { get; set; } = 0.5f;

    internal override Vector3 Center { get { return center; } }
    internal override bool IsSphere { get { return true; } }
    internal override Vector3 Extents
    {
        get
        {
            Vector3 s = transform.lossyScale;
            float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            return new Vector3(r, r, r);
        }
    }
}

public class BoxCollider : Collider
{
    public Vector3 center { get; set; }
    public Vector3 size { get; set; } = Vector3.one;

    internal override Vector3 Center { get { return center; } }
    internal override bool IsSphere { get { return false; } }
    internal override Vector3 Extents
    {
        get
        {
            Vector3 s = Vector3.Scale(size, transform.lossyScale) * 0.5f;
            return new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
        }
    }
}

public class Rigidbody : Component
{
    private Vector3 _force;

    public Vector3 velocity { get; set; }
    public float mass { get; set; } = 1f;
    public bool useGravity { get; set; } = true;
    public bool isKinematic { get; set; }
    public Vector3 position { get { return transform.position; } set { transform.position = value; } }

    public void AddForce(Vector3 force) { _force += force / mass; }

    // One step: forces and gravity change the velocity, which moves the body.
    internal void Integrate(float dt)
    {
        if (!isKinematic)
        {
            velocity += (_force + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
            transform.position += velocity * dt;
        }
        _force = Vector3.zero;
    }
}

public static class Physics
{
    public const int DefaultRaycastLayers = ~(1 << 2);
    private static HashSet<(Collider, Collider)> _touching = new HashSet<(Collider, Collider)>();

    public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

    public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }

    // The nearest enabled collider of an active object on a layer of the mask, triggers too.
    public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
    {
        hitInfo = default(RaycastHit);
        bool found = false;
        foreach (Collider c in AllColliders())
        {
            if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.Raycast(ray, out RaycastHit hit, maxDistance) && (!found || hit.distance < hitInfo.distance))
            {
                hitInfo = hit;
                found = true;
            }
        }
        return found;
    }

    private static List<Collider> AllColliders()
    {
        return Engine.Objects.Where(g => g._live).SelectMany(g => g._components.OfType<Collider>()).Where(c => c.enabled).ToList();
    }

    // Moves the bodies and raises OnTriggerEnter for pairs that meet along the
    // segments moved in this step (so a fast body cannot pass through a thin trigger).
    internal static void Step(float dt)
    {
        List<Collider> colliders = AllColliders();
        var from = colliders.ToDictionary(c => c, c => c.WorldCenter);
        foreach (Rigidbody body in Engine.Objects.Where(g => g._live).SelectMany(g => g._components.OfType<Rigidbody>()).ToList())
        {
            body.Integrate(dt);
        }
        var touching = new HashSet<(Collider, Collider)>();
        for (int i = 0; i < colliders.Count; i++)
        {
            for (int j = i + 1; j < colliders.Count; j++)
            {
                Collider a = colliders[i], b = colliders[j];
                Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                // Pairs are tested whether or not either collider is a trigger, so two solid
                // colliders raise OnTriggerEnter here, where Unity would send OnCollisionEnter
                // instead.
                if ((ra != null || rb != null) && ra != rb && Meet(a, from[a], b, from[b]))
                {
                    touching.Add((a, b));
                }
            }
        }
        // Only OnTriggerEnter is sent, once for each newly touching pair. Unlike Unity, there is
        // no OnTriggerStay, no OnTriggerExit and no collision response, so bodies pass through
        // each other.
        foreach ((Collider a, Collider b) in touching.Except(_touching).ToList())
        {
            Notify(a, b, "OnTriggerEnter");
        }
        _touching = touching;
    }

    private static void Notify(Collider a, Collider b, string message)
    {
        foreach (MonoBehaviour m in a.GetComponents<MonoBehaviour>())
        {
            Engine.Call(m, message, b);
        }
        foreach (MonoBehaviour m in b.GetComponents<MonoBehaviour>())
        {
            Engine.Call(m, message, a);
        }
    }

    // Relative motion of a against b, tested against b's shape grown by a's.
    private static bool Meet(Collider a, Vector3 a0, Collider b, Vector3 b0)
    {
        Vector3 a1 = a.WorldCenter, b1 = b.WorldCenter, p0 = a0 - b0, p1 = a1 - b1;
        if (a.IsSphere && b.IsSphere)
        {
            Vector3 d = p1 - p0;
            float t = d.sqrMagnitude > 0f ? Mathf.Clamp01(-Vector3.Dot(p0, d) / d.sqrMagnitude) : 0f;
            float r = a.Extents.x + b.Extents.x;
            return (p0 + d * t).sqrMagnitude <= r * r;
        }
        // A sphere against a box is tested as a cube of its radius, so near the box's corners it
        // meets the box sooner than a Unity sphere would.
        return Slab(p0, p1 - p0, a.Extents + b.Extents, 1f, out float _, out int _);
    }

    // Segment p + d t (0 <= t <= tMax) against the box of half extents h at the origin;
    // tEnter is where it enters, axis the face it enters by (-1 when p starts inside).
    internal static bool Slab(Vector3 p, Vector3 d, Vector3 h, float tMax, out float tEnter, out int axis)
    {
        tEnter = 0f;
        axis = -1;
        for (int i = 0; i < 3; i++)
        {
            if (Mathf.Abs(d[i]) < 1E-9f)
            {
                if (Mathf.Abs(p[i]) > h[i])
                {
                    return false;
                }
                continue;
            }
            float t0 = (-h[i] - p[i]) / d[i], t1 = (h[i] - p[i]) / d[i];
            if (t0 > t1)
            {
                float s = t0;
                t0 = t1;
                t1 = s;
            }
            if (t0 > tEnter)
            {
                tEnter = t0;
                axis = i;
            }
            tMax = Mathf.Min(tMax, t1);
            if (tEnter > tMax)
            {
                return false;
            }
        }
        return true;
    }
}
