using UnityEngine;

/// <summary>
/// The ball: rests on its kick spot, flies off a Kick (speed from Force, bent by the spin of where
/// it was struck) and bends toward the taps made while it flies. Needs a SphereCollider and a
/// Rigidbody; the pitch has no collider, so the ball bounces and rolls on y = 0 by itself.
/// </summary>
public class SoccerBall : MonoBehaviour
{
    #region Attributes
    // Ball speed at Force 0 and at Force 1, in m/s.
    public float MinSpeed = 12f;
    public float MaxSpeed = 22f;

    // Collider radius while KickState waits for the tap on the ball.
    public float KickRadius = 0.3f;

    // Sideways pull, in m/s², of a strike on the very edge of the ball.
    public float SpinAcceleration = 3f;

    // Pull added by a tap in flight CurlReach metres or more off the ball's path; CurlUnit of pull
    // counts as 1 of curve.
    public float CurlAcceleration = 2.5f;
    public float CurlReach = 2f;
    public float CurlUnit = 2f;

    // Share of the speed kept by a bounce, and the slowing of a ball rolling on the grass.
    public float Bounce = 0.5f;
    public float GroundFriction = 1.5f;

    private Vector3 restPosition;
    private float normalRadius;
    private SphereCollider sphere;
    private Rigidbody body;

    private Vector3 spin;
    private Vector3 curl;
    private float curve;
    #endregion

    #region Events
    public delegate void BallKickedHandler();
    public delegate void BallCurlingHandler(float curve);

    public static event BallKickedHandler onBallKicked;
    public static event BallCurlingHandler OnBallCurling;
    #endregion

    #region Methods
    private void Start()
    {
        if (sphere == null)
        {
            Init();
        }
    }

    /// <summary>
    /// Runs on first use, since KickPointsManager can place the ball before its Start.
    /// </summary>
    private void Init()
    {
        sphere = GetComponent<SphereCollider>();
        body = GetComponent<Rigidbody>();
        normalRadius = sphere.radius;
        body.isKinematic = true;
    }

    public void SetPosition(Vector3 position)
    {
        restPosition = position;
        Reset();
    }

    /// <summary>
    /// Back on the spot at rest, with no spin and no curl.
    /// </summary>
    public void Reset()
    {
        if (sphere == null)
        {
            Init();
        }
        body.velocity = Vector3.zero;
        body.isKinematic = true;
        transform.position = restPosition;
        spin = Vector3.zero;
        curl = Vector3.zero;
        curve = 0f;
    }

    public void SetKickRadius()
    {
        sphere.radius = KickRadius;
    }

    public void SetNormalRadius()
    {
        sphere.radius = normalRadius;
    }

    /// <summary>
    /// HitOnBall right of the centre (seen from behind the ball) spins the ball to the left, left
    /// of it to the right; the strike lies on the kick radius, so its offset is measured on it.
    /// </summary>
    public void Kick(Kick kick)
    {
        Vector3 right = Vector3.Cross(Vector3.up, transform.forward).normalized;
        float side = Mathf.Clamp(Vector3.Dot(kick.HitOnBall - restPosition, right) / KickRadius, -1f, 1f);

        spin = right * (-side * SpinAcceleration);
        curl = Vector3.zero;
        curve = 0f;

        body.isKinematic = false;
        body.useGravity = true;
        body.velocity = kick.Direction.normalized * Mathf.Lerp(MinSpeed, MaxSpeed, kick.Force);

        SoundManager.Instance.PlaySoundFX(SoundClips.sfx_Kick.ToString());

        if (onBallKicked != null)
            onBallKicked();
    }

    /// <summary>
    /// The tap is taken on the flight camera at the ball's distance: the farther it lies off the
    /// ball's path (up to CurlReach), the harder the ball bends toward it for the rest of the flight.
    /// Two taps at full reach make a curve of 2.5.
    /// </summary>
    public void Curl(Vector3 screenPos)
    {
        if (body.isKinematic)
            return;

        Ray ray = GameObjectPool.Instance.CameraWatchKick.ScreenPointToRay(screenPos);
        Vector3 path = body.velocity.normalized;
        float along = Vector3.Dot(ray.direction, path);
        if (along <= 0f)
            return;

        // The tapped point on the plane across the path through the ball.
        Vector3 point = ray.origin + ray.direction * (Vector3.Dot(transform.position - ray.origin, path) / along);
        Vector3 offset = point - transform.position;
        offset -= path * Vector3.Dot(offset, path);

        Vector3 pull = offset.normalized * (CurlAcceleration * Mathf.Clamp01(offset.magnitude / CurlReach));
        curl += pull;
        curve += pull.magnitude / CurlUnit;

        if (OnBallCurling != null)
            OnBallCurling(curve);
    }

    private void FixedUpdate()
    {
        if (body == null || body.isKinematic)
            return;

        body.AddForce((spin + curl) * body.mass);

        Vector3 position = transform.position;
        if (position.y < normalRadius)
        {
            Vector3 velocity = body.velocity;
            position.y = normalRadius;
            transform.position = position;

            // A fall faster than 1 m/s bounces, a slower one rolls on, losing speed to the grass.
            velocity.y = velocity.y < -1f ? -velocity.y * Bounce : 0f;
            velocity.x *= 1f - GroundFriction * Time.deltaTime;
            velocity.z *= 1f - GroundFriction * Time.deltaTime;
            body.velocity = velocity;
        }
    }
    #endregion
}
