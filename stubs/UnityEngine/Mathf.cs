// Stands in for the Unity engine: Mathf, Random, Vector3, Quaternion, Color, Ray.
using System;
using System.Globalization;

namespace UnityEngine;

public static class Mathf
{
    public const float PI = (float)Math.PI;
    public const float Infinity = float.PositiveInfinity;
    public const float NegativeInfinity = float.NegativeInfinity;
    public const float Epsilon = float.Epsilon;
    public const float Deg2Rad = PI / 180f;
    public const float Rad2Deg = 180f / PI;

    public static float Abs(float f) { return Math.Abs(f); }
    public static int Abs(int v) { return Math.Abs(v); }
    public static float Min(float a, float b) { return a < b ? a : b; }
    public static int Min(int a, int b) { return a < b ? a : b; }
    public static float Max(float a, float b) { return a > b ? a : b; }
    public static int Max(int a, int b) { return a > b ? a : b; }
    public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
    public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
    public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }
    public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
    public static float Sin(float f) { return (float)Math.Sin(f); }
    public static float Cos(float f) { return (float)Math.Cos(f); }
    public static float Tan(float f) { return (float)Math.Tan(f); }
    public static float Asin(float f) { return (float)Math.Asin(f); }
    public static float Acos(float f) { return (float)Math.Acos(f); }
    public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
    public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
    public static float Floor(float f) { return (float)Math.Floor(f); }
    public static int RoundToInt(float f) { return (int)Math.Round(f); }
    public static float Sign(float f) { return f >= 0f ? 1f : -1f; }
}

public static class Random
{
    private static System.Random _rng = new System.Random();

    /// <summary>
    /// Seeds System.Random, so a given seed yields a different sequence from the one Unity's own
    /// generator gives for that seed.
    /// </summary>
    public static void InitState(int seed) { _rng = new System.Random(seed); }
    /// <summary>
    /// The upper bound is never returned here, since NextDouble stays below 1; Unity's float Range
    /// can return max itself.
    /// </summary>
    public static float Range(float min, float max) { return min + (max - min) * (float)_rng.NextDouble(); }
    public static int Range(int min, int max) { return max > min ? _rng.Next(min, max) : min; }
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

    public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
    public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
    public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
    public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
    public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
    public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

    public float this[int index]
    {
        // Any index other than 0 or 1 reads or writes z here; Unity throws
        // IndexOutOfRangeException for an index outside 0 to 2.
        get { return index == 0 ? x : index == 1 ? y : z; }
        set { if (index == 0) x = value; else if (index == 1) y = value; else z = value; }
    }

    public float magnitude { get { return Mathf.Sqrt(x * x + y * y + z * z); } }
    public float sqrMagnitude { get { return x * x + y * y + z * z; } }
    public Vector3 normalized { get { return Normalize(this); } }
    public void Normalize() { this = Normalize(this); }

    public static Vector3 Normalize(Vector3 v) { float m = v.magnitude; return m > 1E-05f ? v / m : zero; }
    public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
    public static Vector3 Cross(Vector3 a, Vector3 b)
    {
        return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }
    public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01(t); }
    public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

    public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
    public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
    public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 9.99999944E-11f; }
    public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
    public override bool Equals(object other) { return other is Vector3 v && x == v.x && y == v.y && z == v.z; }
    public override int GetHashCode() { return HashCode.Combine(x, y, z); }
    public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }
}

public struct Quaternion
{
    public float x, y, z, w;

    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

    public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

    public static Quaternion AngleAxis(float angle, Vector3 axis)
    {
        axis = axis.normalized;
        float h = angle * Mathf.Deg2Rad * 0.5f, s = Mathf.Sin(h);
        return new Quaternion(axis.x * s, axis.y * s, axis.z * s, Mathf.Cos(h));
    }

    // Unity's order: z first, then x, then y.
    public static Quaternion Euler(float x, float y, float z)
    {
        return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
    }

    public static Quaternion LookRotation(Vector3 forward) { return LookRotation(forward, Vector3.up); }
    public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
    {
        Vector3 f = forward.normalized;
        Quaternion q = Euler(-Mathf.Asin(Mathf.Clamp(f.y, -1f, 1f)) * Mathf.Rad2Deg, Mathf.Atan2(f.x, f.z) * Mathf.Rad2Deg, 0f);
        // Then roll about f so that the up axis leans toward upwards.
        Vector3 u = Vector3.Cross(f, Vector3.Cross(upwards, f)), u1 = q * Vector3.up;
        if (f == Vector3.zero || u.sqrMagnitude < 1E-10f)
        {
            // A zero forward gives identity silently here; Unity also logs that the look rotation
            // viewing vector is zero.
            return f == Vector3.zero ? identity : q;
        }
        return AngleAxis(Mathf.Atan2(Vector3.Dot(Vector3.Cross(u1, u), f), Vector3.Dot(u1, u)) * Mathf.Rad2Deg, f) * q;
    }

    public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
    public static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }
    public static Quaternion Normalize(Quaternion q)
    {
        float m = Mathf.Sqrt(Dot(q, q));
        return m < Mathf.Epsilon ? identity : new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
    }

    public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
    {
        t = Mathf.Clamp01(t);
        float cos = Dot(a, b);
        if (cos < 0f)
        {
            b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
            cos = -cos;
        }
        if (cos > 0.9995f)
        {
            return Normalize(new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t));
        }
        float th = Mathf.Acos(cos), sa = Mathf.Sin((1f - t) * th) / Mathf.Sin(th), sb = Mathf.Sin(t * th) / Mathf.Sin(th);
        return new Quaternion(a.x * sa + b.x * sb, a.y * sa + b.y * sb, a.z * sa + b.z * sb, a.w * sa + b.w * sb);
    }
    public static Quaternion operator *(Quaternion a, Quaternion b)
    {
        return new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    }
    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        Vector3 u = new Vector3(q.x, q.y, q.z);
        Vector3 t = 2f * Vector3.Cross(u, v);
        return v + q.w * t + Vector3.Cross(u, t);
    }
    public static bool operator ==(Quaternion a, Quaternion b) { return Dot(a, b) > 0.999999f; }
    public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }
    public override bool Equals(object other) { return other is Quaternion q && x == q.x && y == q.y && z == q.z && w == q.w; }
    public override int GetHashCode() { return HashCode.Combine(x, y, z, w); }
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    public Color(float r, float g, float b) : this(r, g, b, 1f) { }

    public static Color red { get { return new Color(1f, 0f, 0f); } }
    public static Color green { get { return new Color(0f, 1f, 0f); } }
    public static Color blue { get { return new Color(0f, 0f, 1f); } }
    public static Color white { get { return new Color(1f, 1f, 1f); } }
    public static Color yellow { get { return new Color(1f, 0.92156863f, 0.015686275f); } }
    public static Color clear { get { return new Color(0f, 0f, 0f, 0f); } }

    /// <summary>
    /// Components are compared exactly here; Unity's Color == compares them as a Vector4 within a
    /// small tolerance, so nearly equal colours count as equal there.
    /// </summary>
    public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
    public static bool operator !=(Color x, Color y) { return !(x == y); }
    public override bool Equals(object other) { return other is Color c && this == c; }
    public override int GetHashCode() { return HashCode.Combine(r, g, b, a); }
}

public struct Ray
{
    private Vector3 _direction;

    public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; _direction = direction.normalized; }

    public Vector3 origin { get; set; }
    public Vector3 direction { get { return _direction; } set { _direction = value.normalized; } }
    public Vector3 GetPoint(float distance) { return origin + _direction * distance; }
}
