using UnityEngine;

/// <summary>
/// Watches a kick from the moment the ball is struck until the play is decided: a goal area
/// reached ends it scored; the keeper holding the ball, the barrier, the ball leaving play
/// (past the goal line outside the mouth, too high, too wide), the ball stopping or the time limit
/// end it without a goal.
/// </summary>
public class PlayDetector : MonoBehaviour
{
    #region Attributes
    // The goal mouth: its line, half its width about x = 0, and the crossbar's height.
    public float GoalLineZ = 20f;
    public float GoalHalfWidth = 3.66f;
    public float GoalHeight = 2.44f;

    public float MaxHeight = 8f;
    public float MaxSide = 15f;
    public float StopSpeed = 0.2f;
    public float TimeLimit = 5f;

    private bool checking;
    private float elapsed;
    private Rigidbody ball;
    private float ballRadius;
    private Vector3 lastPosition;
    #endregion

    #region Events
    public delegate void StartCheckHandler();
    public delegate void PlayEndHandler(bool scored);

    public static event StartCheckHandler onStartCheck;
    public static event PlayEndHandler onPlayEnd;
    #endregion

    #region Methods
    private void Start()
    {
        SoccerBall.onBallKicked += HandleonBallKicked;
        GoalAreaScoreDetector.onGoalScoredAreaType += HandleonGoalScoredAreaType;
    }

    private void OnDestroy()
    {
        SoccerBall.onBallKicked -= HandleonBallKicked;
        GoalAreaScoreDetector.onGoalScoredAreaType -= HandleonGoalScoredAreaType;
    }

    public void Reset()
    {
        checking = false;
        elapsed = 0f;
    }

    void HandleonBallKicked()
    {
        ball = GameObjectPool.Instance.SoccerBall.GetComponent<Rigidbody>();
        ballRadius = GameObjectPool.Instance.SoccerBall.GetComponent<SphereCollider>().radius;
        lastPosition = ball.position;
        elapsed = 0f;
        checking = true;

        if (onStartCheck != null)
            onStartCheck();
    }

    void HandleonGoalScoredAreaType(GoalArea areaType, Vector3 colliderPos)
    {
        if (checking)
            EndPlay(true, "goal", SoundClips.sfx_GoalScored);
    }

    private void Update()
    {
        if (!checking)
            return;

        elapsed += Time.deltaTime;
        Vector3 position = ball.position;
        Vector3 step = position - lastPosition;

        // The barrier (layer 17) is looked for along the path of the ball's lowest point, which
        // is what clips the top of the wall.
        RaycastHit hit;
        if (step.magnitude > 0f && Physics.Raycast(new Ray(lastPosition + Vector3.down * ballRadius, step), out hit, step.magnitude, 1 << 17))
        {
            EndPlay(false, "barrier", SoundClips.sfx_GoalMissed);
        }
        else if (ball.isKinematic)
        {
            EndPlay(false, "saved", SoundClips.sfx_GKDefenseWin);
        }
        else if ((position.z > GoalLineZ && (Mathf.Abs(position.x) > GoalHalfWidth || position.y > GoalHeight))
                 || position.y > MaxHeight || Mathf.Abs(position.x) > MaxSide)
        {
            EndPlay(false, "out", SoundClips.sfx_GoalMissed);
        }
        else if (elapsed > TimeLimit || ball.velocity.magnitude < StopSpeed)
        {
            EndPlay(false, "stopped", SoundClips.sfx_GoalMissed);
        }
        lastPosition = position;
    }

    /// <summary>
    /// The ball stops where the play is decided, so a ball going on into a goal area after the
    /// play has ended cannot score.
    /// </summary>
    void EndPlay(bool scored, string reason, SoundClips sound)
    {
        checking = false;
        ball.velocity = Vector3.zero;
        ball.isKinematic = true;
        Debug.Log("Play end: " + reason);
        SoundManager.Instance.PlaySoundFX(sound.ToString());

        if (onPlayEnd != null)
            onPlayEnd(scored);
    }
    #endregion
}
