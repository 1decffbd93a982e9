/*
 * Chooses a free-kick spot and moves the scene into its pose. Init collects a KickPoint from each
 * child transform into Points. SetKickPoint then picks one at random, unless repeating, and copies
 * that spot's positions and rotations onto the aim arrow, ball, three cameras and barrier. The
 * objects passed in are cached so the one-argument SetKickPoint can replay the setup, which means
 * the full overload must run first.
 */
using UnityEngine;
using System.Collections.Generic;
using RalviDex.Utils;

public class KickPointsManager : MonoBehaviour
{

	#region Attributes



    /// <summary>
    /// Filled by Init; each child adds its KickPoint, or null if it has none, and a second Init
    /// call appends the children again.
    /// </summary>
    public List<KickPoint> Points;

    private GameObject aimCam;
    private GameObject kickCam;
    private GameObject aimArrow;
    private GameObject watchCam;
    private GameObject soccerBall;
    private GameObject barrier;

    private static KickPointsManager _instance;
    public KickPoint CurrentKickPoint;
    #endregion


	#region Methods
    public KickPointsManager()
    {
    }
    
    public static KickPointsManager Instance
    {
        get
        {
            // Found by GameObject name on first use and then cached; an object with that name and
            // component must exist in the scene.
            if (_instance == null)
            {
                _instance = GameObject.Find("KickPointsManager").GetComponent<KickPointsManager>();
            }
            return _instance;
        }
    }

    public void Init()
    {
        if (transform.childCount > 0)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform child = transform.GetChild(i);
                Points.Add(child.gameObject.GetComponent<KickPoint>());
            }
        }
    }

    private KickPoint GetKickPoint()
    {
        // Random.Range with ints excludes the upper bound, so with 3 points the index is 0, 1 or
        // 2; an empty list gives index 0 and throws.
        CurrentKickPoint = Points[Random.Range(0, Points.Count)];
        return CurrentKickPoint;
    }
    public void SetKickPoint(GameObject CameraAim, GameObject CameraKick, GameObject CameraWatchKick, GameObject arrow, GameObject ball, GameObject barrier, bool repeat = false)
    {
        // With repeat set, the previous CurrentKickPoint is reused, so one must already have been
        // picked.
        if (!repeat)
            GetKickPoint();

        aimCam = CameraAim;
        kickCam = CameraKick;
        watchCam = CameraWatchKick;
        aimArrow = arrow;
        soccerBall = ball;
        this.barrier = barrier;


        FrozenHelper.ChangePosition(arrow, CurrentKickPoint.transform.position);
        arrow.transform.rotation = CurrentKickPoint.transform.rotation;
        FrozenHelper.ChangePosition(CameraAim, CurrentKickPoint.cam_aim.transform.position);
        CameraAim.transform.rotation = CurrentKickPoint.cam_aim.transform.rotation;

        FrozenHelper.ChangePosition(CameraKick, CurrentKickPoint.cam_kick.transform.position);
        CameraKick.transform.rotation = CurrentKickPoint.cam_kick.transform.rotation;

        FrozenHelper.ChangePosition(CameraWatchKick, CurrentKickPoint.cam_watch.transform.position);
        CameraWatchKick.transform.rotation = CurrentKickPoint.cam_watch.transform.rotation;

        ball.GetComponent<SoccerBall>().SetPosition(CurrentKickPoint.transform.position);
        ball.transform.rotation = CurrentKickPoint.transform.rotation;

        FrozenHelper.ChangePosition(barrier, CurrentKickPoint.barrier.transform.position);
        barrier.transform.rotation = CurrentKickPoint.barrier.transform.rotation;
    }

    public void SetKickPoint(bool repeat)
    {
        SetKickPoint(aimCam, kickCam,  watchCam,  aimArrow,  soccerBall, barrier, repeat);
    }
    #endregion

}
