// Stands in for the Unity engine: Camera (perspective or orthographic) and Screen.
using System.Linq;

namespace UnityEngine;

public static class Screen
{
    public static int width { get { return 800; } }
    public static int height { get { return 480; } }
    public static float dpi { get { return 240f; } }
}

public class Camera : Behaviour
{
    public float fieldOfView { get; set; } = 60f;
    public float nearClipPlane { get; set; } = 0.3f;
    public float farClipPlane { get; set; } = 1000f;
    public bool orthographic { get; set; }
    public float orthographicSize { get; set; } = 5f;
    public float depth { get; set; }
    public int cullingMask { get; set; } = -1;
    public float aspect { get { return (float)Screen.width / Screen.height; } }
    public int pixelWidth { get { return Screen.width; } }
    public int pixelHeight { get { return Screen.height; } }

    public static Camera main { get { return allCameras.FirstOrDefault(c => c.CompareTag("MainCamera")); } }
    public static Camera[] allCameras { get { return Object.FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray(); } }

    // Half the view's height and width at distance 1 (perspective) or in all (orthographic).
    private Vector2 HalfView
    {
        get
        {
            float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector2(h * aspect, h);
        }
    }

    private Vector2 ToNdc(Vector3 p) { return new Vector2(p.x / Screen.width * 2f - 1f, p.y / Screen.height * 2f - 1f); }

    public Ray ScreenPointToRay(Vector3 position)
    {
        Vector2 n = ToNdc(position), h = HalfView;
        Vector3 local = new Vector3(n.x * h.x, n.y * h.y, 1f);
        if (orthographic)
        {
            return new Ray(transform.position + transform.rotation * new Vector3(local.x, local.y, nearClipPlane), transform.forward);
        }
        return new Ray(transform.position + transform.rotation * (local * nearClipPlane), transform.rotation * local);
    }

    public Vector3 WorldToScreenPoint(Vector3 position)
    {
        Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
        Vector2 h = HalfView;
        float depth = orthographic ? 1f : local.z;
        return new Vector3((local.x / (depth * h.x) + 1f) * 0.5f * Screen.width, (local.y / (depth * h.y) + 1f) * 0.5f * Screen.height, local.z);
    }

    // position.z is the distance in front of the camera.
    public Vector3 ScreenToWorldPoint(Vector3 position)
    {
        Vector2 n = ToNdc(position), h = HalfView;
        float depth = orthographic ? 1f : position.z;
        return transform.position + transform.rotation * new Vector3(n.x * h.x * depth, n.y * h.y * depth, position.z);
    }
}
