// Stands in for the Unity engine: Camera (perspective) and Screen.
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
    public float aspect { get { return (float)Screen.width / Screen.height; } }

    // Half the view's height and width at distance 1.
    private float HalfHeight { get { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
    private float HalfWidth { get { return HalfHeight * aspect; } }

    // The screen point's place in the view at distance 1.
    private Vector3 ViewPoint(Vector3 p)
    {
        return new Vector3((p.x / Screen.width * 2f - 1f) * HalfWidth, (p.y / Screen.height * 2f - 1f) * HalfHeight, 1f);
    }

    public Ray ScreenPointToRay(Vector3 position)
    {
        Vector3 local = ViewPoint(position);
        return new Ray(transform.position + transform.rotation * (local * nearClipPlane), transform.rotation * local);
    }

    public Vector3 WorldToScreenPoint(Vector3 position)
    {
        Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
        return new Vector3((local.x / (local.z * HalfWidth) + 1f) * 0.5f * Screen.width, (local.y / (local.z * HalfHeight) + 1f) * 0.5f * Screen.height, local.z);
    }

    // position.z is the distance in front of the camera.
    public Vector3 ScreenToWorldPoint(Vector3 position)
    {
        return transform.position + transform.rotation * (ViewPoint(position) * position.z);
    }
}
