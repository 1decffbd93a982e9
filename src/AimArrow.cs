using UnityEngine;

/// <summary>
/// The aim arrow on the ball. It points where the pointer points on the goal line, as seen by the
/// aim camera, lifted so that a kick of medium power (Force 0.5) along its forward, struck through
/// the ball's centre, goes over the barrier and reaches that point. So a tap on a spot of the goal
/// aims there, and tapping the ball's centre half a second after the kick camera arrives (the bar
/// is then at 0.5) puts the ball on it; more power flies higher, less drops short.
/// </summary>
public class AimArrow : MonoBehaviour
{
    public void Reset()
    {
        transform.rotation = KickPointsManager.Instance.CurrentKickPoint.transform.rotation;
    }

    /// <summary>
    /// The arrow turns straight to the pointer each frame, so timeElapsed is not needed.
    /// </summary>
    public void Rotate(float timeElapsed, Vector3 pointer)
    {
        Ray ray = GameObjectPool.Instance.AimCamera.ScreenPointToRay(pointer);
        float goalLineZ = GameObjectPool.Instance.PlayDetector.GoalLineZ;
        if (ray.direction.z <= 0f)
            return;

        Vector3 target = ray.GetPoint((goalLineZ - ray.origin.z) / ray.direction.z);
        transform.rotation = Quaternion.LookRotation(LaunchDirection(target));
    }

    /// <summary>
    /// The lower of the two launch angles whose parabola passes through the target; beyond reach it
    /// falls back to 45 degrees, the longest throw.
    /// </summary>
    private Vector3 LaunchDirection(Vector3 target)
    {
        SoccerBall ball = GameObjectPool.Instance.SoccerBall;
        float speed = Mathf.Lerp(ball.MinSpeed, ball.MaxSpeed, 0.5f);
        float g = -Physics.gravity.y;

        Vector3 flat = target - transform.position;
        float height = flat.y;
        flat.y = 0f;
        float distance = flat.magnitude;

        float v2 = speed * speed;
        float root = v2 * v2 - g * (g * distance * distance + 2f * height * v2);
        float angle = root < 0f ? 45f * Mathf.Deg2Rad : Mathf.Atan2(v2 - Mathf.Sqrt(root), g * distance);

        return flat.normalized * Mathf.Cos(angle) + Vector3.up * Mathf.Sin(angle);
    }
}
