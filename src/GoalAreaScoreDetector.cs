using UnityEngine;

/// <summary>
/// Trigger behind the goal line over one area of the goal mouth; a ball in flight entering it
/// raises onGoalScoredAreaType with the area and this trigger's position.
/// </summary>
public class GoalAreaScoreDetector : MonoBehaviour
{
    public GoalArea AreaType;

    public delegate void GoalScoredAreaTypeHandler(GoalArea areaType, Vector3 colliderPos);
    public static event GoalScoredAreaTypeHandler onGoalScoredAreaType;

    /// <summary>
    /// A ball at rest is kinematic, so a ball put back on its spot or held by the keeper never
    /// counts.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag != "Ball" || other.GetComponent<Rigidbody>().isKinematic)
            return;

        if (onGoalScoredAreaType != null)
            onGoalScoredAreaType(AreaType, transform.position);
    }
}
