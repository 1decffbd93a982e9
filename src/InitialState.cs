/*
 * Performs startup when the game's state machine enters this state. OnEnter logs display metrics
 * and hides the pause screen, the end-of-match screens and all four cameras. It loads the mute
 * setting, initializes the store and ad plugins, and sets up bootup ads unless no-ads was bought.
 * It then loads the local player or asks for a name, initializes the rating and match managers,
 * and switches to MenuState. Its other hooks do nothing, and OnMessage returns false for every
 * message so GameManager handles them itself.
 */
using UnityEngine;

using RalviDex;
using RalviDex.Messaging;
using RalviDex.Utils;
using RalviDex.FiniteStateMachine;

using Prime31;

public class InitialState : GameState<GameManager>
{
    private static readonly InitialState _instance = new InitialState();
	public static InitialState Instance { get { return _instance; } }
    /// <summary>
    /// Set true when no saved player loads and the name selection panel is shown.
    /// </summary>
    public bool IsShowingLoginPopup = false;

    private InitialState()
    {
    }

    #region GameState
    public override void OnEnter(GameManager entity)
    {
        Debug.Log("Density: " + AndroidMetrics.Density);
        Debug.Log("DensityDPI: " + AndroidMetrics.DensityDPI);
        Debug.Log("ScaledDensity: " + AndroidMetrics.ScaledDensity);
        Debug.Log("HeightPixels: " + AndroidMetrics.HeightPixels);
        Debug.Log("WidthPixels: " + AndroidMetrics.WidthPixels);
        Debug.Log("XDPI: " + AndroidMetrics.XDPI);
        Debug.Log("YDPI: " + AndroidMetrics.YDPI);
        Debug.Log("Unity DPI: " + Screen.dpi);

        FrozenHelper.EnableGO(GameObjectPool.Instance.PauseScreen,false);
        FrozenHelper.EnableGO(GameObjectPool.Instance.Screen_EndCupMatch, false);
        FrozenHelper.EnableGO(GameObjectPool.Instance.Screen_EndRankedMatch, false);
        
        FrozenHelper.EnableGO(GameObjectPool.Instance.AimCamera.gameObject, false);
        FrozenHelper.EnableGO(GameObjectPool.Instance.KickCamera.gameObject, false);
        FrozenHelper.EnableGO(GameObjectPool.Instance.CameraWatchKick.gameObject, false);
        FrozenHelper.EnableGO(GameObjectPool.Instance.CameraGK.gameObject, false);
        
        SoundManager.Instance.LoadMute();

        // The store is initialized before its PurchasedNoAds flag is read, both for the ad setup
        // below and again for the bootup interstitial.
        StoreManager.Instance.Init();
        ADCAdManager.Instance.ConfigureADCPlugin();

        Chartboost.init(Constants.CHARTBOOST_ID_ANDROID, Constants.CHARTBOOST_SIGNATURE_ANDROID, Constants.CHARTBOOST_ID_IOS, Constants.CHARTBOOST_SIGNATURE_IOS, true);

        if(StoreManager.Instance.PurchasedNoAds == false)
        {
            // Chartboost
            Chartboost.cacheInterstitial("Bootup");

            // AdMob
            AdMob.createBanner("YOUR_ADMOB_BOOTUP_AD_UNIT_ID", "YOUR_ADMOB_BANNER_AD_UNIT_ID", AdMobBanner.SMART_BANNER, AdMobLocation.BottomLeft);
        }

        PlayerManager.Instance.Init();
        // PlayerManager.Init runs first. A failed load sends the player to name selection, and
        // only a loaded player gets the main menu and the bootup interstitial.
        if(PlayerManager.Instance.LocalPlayer.LoadPlayer() == false)
        {
            //Ask for player name
            IsShowingLoginPopup = true;
            GameObjectPool.Instance.PanelManager_Menu.BringIn("Panel_SelectPlayerName");
        }
        else
        {
            Debug.Log("Player Name: " + PlayerManager.Instance.LocalPlayer.PlayerName);
            GameObjectPool.Instance.PanelManager_Menu.BringIn("Panel_MainMenu");

            if(StoreManager.Instance.PurchasedNoAds == false)
            {
                // The interstitial is shown only if Chartboost already reports it cached;
                // otherwise this boot shows none.
                if( Chartboost.hasCachedInterstitial("Bootup") )
                {
                    Chartboost.showInterstitial("Bootup");
                }
            }
        }

        RatingDialogController.Instance.Init();

        MatchManager.Instance.Init();

        // The switch to MenuState comes last, after every manager above is initialized, on either
        // player path.
        entity.GetFSM().ChangeState(MenuState.Instance);
    }

    public override void OnExit(GameManager entity)
    {

    }

    public override void OnExecute(GameManager entity, float timeElapsed)
    {

    }

    public override void OnFixedUpdate(GameManager entity)
    {
        
    }

    public override bool OnMessage(GameManager entity, Telegram msg)
    {
        return false;
    }
    #endregion
}
