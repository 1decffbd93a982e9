/*
 * Marks one free-kick spot; KickPointsManager copies this transform to the ball and arrow, and the
 * linked objects' poses to the cameras and barrier.
 */
using UnityEngine;
using RalviDex.Utils;

public class KickPoint : MonoBehaviour
{
    #region Attributes
    public GameObject cam_aim;
    public GameObject cam_kick;
    public GameObject cam_watch;
    public GameObject barrier;
    public int ID;


    #endregion

    #region Delegates


    #endregion

    #region Methods


    void Start()
    {
    }



    void OnSceneGUI()
    {
    }

    void OnDrawGizmos()
    {
        // In the editor, a line joins the spot to the world origin and a small red sphere marks
        // the spot.
        Gizmos.DrawLine(transform.position, Vector3.zero);
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(transform.position, 0.1f);
    }

    void OnDrawGizmosSelected()
    {
    }

    #endregion


    #region Properties

    #endregion

    #region Events

    #endregion
}
