using UnityEngine;

/// <summary>
/// The keeper: stands in the goal, dives to the spot CalculateJump planned when Jump is called, and
/// holds the ball that enters its trigger (PlayDetector then ends the play with no goal).
/// </summary>
public class GoalKeeperScript : MonoBehaviour
{
    #region Attributes
    // Seconds the dive takes to reach its spot.
    public float JumpTime = 0.4f;

    private Animator animator;
    private BoxCollider box;

    private Vector3 idlePosition;
    private Vector3 standingSize;
    private Vector3 jumpFrom;
    private Vector3 jumpTo;
    private Vector3 jumpSize;
    private string jumpAnimation;
    private float jumpTimer = -1f;
    #endregion

    #region Methods
    private void Start()
    {
        if (box == null)
        {
            Init();
        }
    }

    /// <summary>
    /// Runs on first use too, since a state can reset the keeper before its Start.
    /// </summary>
    private void Init()
    {
        animator = GetComponent<Animator>();
        box = GetComponent<BoxCollider>();
        idlePosition = transform.position;
        standingSize = box.size;
    }

    public void Reset()
    {
        if (box == null)
        {
            Init();
        }
        jumpTimer = -1f;
        transform.position = idlePosition;
        box.size = standingSize;
        animator.Play("idle");
    }

    /// <summary>
    /// Centres the keeper's body on the jump's Position. A dive to the left or right lays the body
    /// along the goal line; a middle one keeps it upright.
    /// </summary>
    public void CalculateJump(Jump jump)
    {
        if (box == null)
        {
            Init();
        }
        jumpAnimation = jump.AnimationName;
        jumpSize = standingSize;
        if (jumpAnimation.EndsWith("left") || jumpAnimation.EndsWith("right"))
        {
            jumpSize = new Vector3(standingSize.y, standingSize.x, standingSize.z);
        }
        jumpTo = new Vector3(jump.Position.x - box.center.x, jump.Position.y - box.center.y, idlePosition.z);
    }

    public void Jump()
    {
        jumpFrom = transform.position;
        jumpTimer = 0f;
        box.size = jumpSize;
        animator.Play(jumpAnimation);
    }

    private void Update()
    {
        if (jumpTimer < 0f)
            return;

        jumpTimer += Time.deltaTime;
        transform.position = Vector3.Lerp(jumpFrom, jumpTo, jumpTimer / JumpTime);
        if (jumpTimer >= JumpTime)
        {
            jumpTimer = -1f;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag != "Ball")
            return;

        Rigidbody ball = other.GetComponent<Rigidbody>();
        if (!ball.isKinematic)
        {
            ball.velocity = Vector3.zero;
            ball.isKinematic = true;
        }
    }
    #endregion
}
