using UnityEngine;

/// <summary>
/// Moves its camera onto another camera's pose over a given time, then can switch over to that
/// camera. Reset puts it back where it stood before its first move since the last Reset.
/// </summary>
public class CameraAim : MonoBehaviour
{
    private Vector3 homePosition;
    private Quaternion homeRotation;
    private Vector3 fromPosition;
    private Quaternion fromRotation;
    private GameObject target;
    private float duration;
    private float elapsed;
    private bool enableTarget;
    private bool moving;
    private bool moved;

    /// <summary>
    /// Stops a move under way; without a move since the last Reset the camera stays where it is.
    /// </summary>
    public void Reset()
    {
        if (moved)
        {
            transform.position = homePosition;
            transform.rotation = homeRotation;
        }
        moving = false;
        moved = false;
    }

    public void InterpolateTo(GameObject target, float seconds, bool enableTargetAtEnd)
    {
        if (!moved)
        {
            homePosition = transform.position;
            homeRotation = transform.rotation;
        }
        fromPosition = transform.position;
        fromRotation = transform.rotation;
        this.target = target;
        duration = seconds;
        elapsed = 0f;
        enableTarget = enableTargetAtEnd;
        moving = true;
        moved = true;
    }

    private void Update()
    {
        if (!moving)
            return;

        elapsed += Time.deltaTime;
        float t = Mathf.Clamp01(elapsed / duration);
        transform.position = Vector3.Lerp(fromPosition, target.transform.position, t);
        transform.rotation = Quaternion.Slerp(fromRotation, target.transform.rotation, t);

        if (t >= 1f)
        {
            moving = false;
            // On arrival the target camera takes over from this one.
            if (enableTarget)
            {
                target.SetActive(true);
                gameObject.SetActive(false);
            }
        }
    }
}
