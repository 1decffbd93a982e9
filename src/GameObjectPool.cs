using UnityEngine;

/// <summary>
/// Scene-wide registry of references set in the inspector, which the modes and states reach through
/// Instance.
/// </summary>
public class GameObjectPool : MonoBehaviour
{    
    static GameObjectPool _instance;
    public static GameObjectPool Instance
    {
        get
        {
            // The lookup runs once and is cached. It needs an active object named exactly
            // "GameObjectPool" that carries this component, or it throws.
            if (_instance == null)
            {
                _instance = GameObject.Find("GameObjectPool").GetComponent<GameObjectPool>();
            }

            return _instance;
        }
    }

    #region PUBLIC

    //Entity's
    public Barrier PlayersBarrier;
    public SoccerBall SoccerBall;
    public PlayDetector PlayDetector;

    //Camera
    public Camera KickCamera;
    public Camera AimCamera;
    public CameraAim AimCameraScript;
    public CameraAim KickCameraScript; // No usar
    public Camera CameraWatchKick;
    public Camera CameraGK;
    public Camera CameraHUD;
    public Camera CameraScoreDefault;
    public Camera CameraMenu;

    //SpriteManager
    public SpriteManager SM_Score;
    public SpriteManager SM_Menu;

    //Arrow
    public AimArrow Arrow;
    
    //Target
    public GameObject Target;

    //PowerBar
    public PrgBarPower PrgBar_Power;

    //Goalkeeper
    public GoalKeeperScript EntityGoalKeeper;

    //Game Manager
    public GameManager EntityGameManager;

    // Colliders Jump GK
    public GameObject CollidersJumpGK;

    // Pause Screen
    public GameObject PauseScreen;

    // End of match in cup mode
    public GameObject Screen_EndCupMatch;

    // End of match in ranked mode
    public GameObject Screen_EndRankedMatch;
    public EndRankedMatchView View_EndRankedMatch;

    // End of match in cup mode
    public EndCupMatchView View_EndCupMatch;

    // Ranking View
    public RankingView View_Ranking;

    // Default score display
    public ScoreView_Default View_Score;

    // Menu UIPanelManager
    public UIPanelManager PanelManager_Menu;
    public ServerMessagesView View_ServerMessages;
    public UIManager GameUIManager;
    public HUDView View_HUD;
    public StatusView View_Status;
    public MenuView View_MainMenu;
    public Camera Camera_Menu_BG;

    public SceneFadeInOut SceneFader;

    #endregion
}
