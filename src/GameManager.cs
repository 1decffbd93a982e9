/*
 * Drives the game from one scene object. Start bumps the persisted boot counters, creates the
 * state machine in InitialState and subscribes to opponent, play-detection, UI-input and ad
 * events. Update ticks the machine and turns Escape into a QuitGame message, while non-UI taps
 * become MouseButtonDown messages sent to itself. HandleMessage offers every message to the
 * current state first. The online modes run as callback chains: an opponent fetch, then a loading
 * screen, then a state switch, with a pending request retried when an opponent is added. Pause and
 * Resume work with canPause and the time scale, and ShowAds rotates among three ad networks.
 */
using System;

using UnityEngine;
using UnityEngine.Analytics;

using RalviDex;
using RalviDex.Messaging;
using RalviDex.Utils;
using RalviDex.FiniteStateMachine;

using Prime31;

public class GameManager : GameEntity
{
    #region Attributes

    /// <summary>
    /// Created in Start, so HandleMessage and the mode methods depend on Start having run.
    /// </summary>
    private FiniteStateMachine<GameManager> mFSM;

    /// <summary>
    /// Set when the last step of a mode finds too few opponents. OnAddedOpponentHandler reads and
    /// clears it to retry RequestedGameMode.
    /// </summary>
    private bool RequestedPlayersForGameMode;
    private GameModeType RequestedGameMode;

    public bool IsShowingLoadingScreen { get; private set; }
    public int BootupsAllTime { get; private set; }
    public int Bootups { get; private set; }

    public bool IsPaused { get; private set; }

    /// <summary>
    /// Cleared by PlayDetector's start-check event and set again on play end or when a mode starts,
    /// so Pause is ignored while a play is being resolved.
    /// </summary>
    private bool canPause = true;
    
    public PanelsMenu CurrentPanel { get; set; }

    public bool HasLoadedProfile { get; set; }

    public bool IsShowingChartboostMoreApps {get;private set;}

    #endregion

    #region MonoBehaviour
    private void Awake()
    {
        CurrentPanel = PanelsMenu.MainMenu;

		new AndroidMetrics();
    }

    private void Start()
    {
        HasLoadedProfile = false;

        IsShowingLoadingScreen = false;
        IsShowingChartboostMoreApps = false;

        // PlayerPrefs.GetInt gives 0 for a missing key, so the first boot stores 1 for both
        // counters. Bootups wraps within 0 to 3: a stored 3 becomes 4, resets to 0 and is saved,
        // and the next boot stores 1. BootupsAllTime only grows.
        Bootups = PlayerPrefs.GetInt("Bootups");
        BootupsAllTime = PlayerPrefs.GetInt("BootupsAllTime");

        BootupsAllTime++;
        Bootups++;

        if (Bootups > 3)
            Bootups = 0;

        PlayerPrefs.SetInt("Bootups", Bootups);
        PlayerPrefs.SetInt("BootupsAllTime", BootupsAllTime);
        PlayerPrefs.Save();

        mFSM = new FiniteStateMachine<GameManager>(this);
        mFSM.ChangeState(InitialState.Instance);

        OpponentManager.OnAddedOpponent += OnAddedOpponentHandler;

        PlayDetector.onStartCheck += HandleonStartCheck;
        PlayDetector.onPlayEnd += HandleonPlayEnd;

        KickPointsManager.Instance.Init();//Called from GameManager Start for syncing issues

        // Register to receive raw input events from UIManager
        UIManager.instance.AddNonUIHitDelegate(OnHitNoUIObjectDelegate);

        AdMobAndroidManager.failedToReceiveAdEvent += Event_AdMob_Received;
        AdMobAndroidManager.interstitialFailedToReceiveAdEvent += HandleAdMobAndroidManagerinterstitialFailedToReceiveAdEvent;
        AdMobAndroidManager.interstitialReceivedAdEvent += HandleAdMobAndroidManagerinterstitialReceivedAdEvent;

        Chartboost.didFailToCacheMoreAppsEvent += HandleFailedToLoadMoreAppsEvent;
        Chartboost.didFinishMoreAppsEvent += HandleFinishMoreAppsEventSuccess;

        // Asks Chartboost to cache the more-apps page at start. A failure only logs and reports
        // through HandleFailedToLoadMoreAppsEvent.
        Chartboost.cacheMoreApps("None");
    }

    void HandleAdMobAndroidManagerinterstitialReceivedAdEvent()
    {
        Debug.Log("******* RECEIVED");
    }

    void HandleAdMobAndroidManagerinterstitialFailedToReceiveAdEvent (string obj)
    {
        Debug.Log("******* obj");
    }

    private void OnHitNoUIObjectDelegate(POINTER_INFO ptr)
    {
        // Only taps are forwarded, and none while paused. Sender and receiver are both this
        // object, so the message comes back through HandleMessage to the current state, such as
        // GKState.
        if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && IsPaused == false)
            MessageDispatcher.Instance.DispatchMsg(this, this, Messages.MouseButtonDown.ToString());
    }

    private void HandleonPlayEnd(bool scored)
    {
        canPause = true;
    }

    private void HandleonStartCheck()
    {
        canPause = false;
    }

    private void Update()
    {
        if (mFSM != null)
            mFSM.Update(Time.deltaTime);

        // Escape is ignored during a scene fade or while the more-apps page is flagged as showing.
        // Otherwise it becomes a QuitGame message, which GKState turns into a pause.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(GameObjectPool.Instance.SceneFader.IsFading == false && IsShowingChartboostMoreApps == false)
                MessageDispatcher.Instance.DispatchMsg(this, this, Messages.QuitGame.ToString());
        }
    }

    public override bool HandleMessage(Telegram msg)
    {
        bool handled = false;

        // The current state gets first refusal. Only a message it returns false for reaches the
        // switch below, where QuitGame is just logged.
        if (mFSM.HandleMessage(msg))
        {
            // Message handled by the FSM
            handled = true;
        }
        else
        {
			// Messages not handled by the FSM are handled here.
			Messages message = FrozenHelper.ConvertStringToEnum<Messages>(msg.Message);
			
            switch (message)
            {
                case Messages.QuitGame:
                    Debug.Log("Quit");

                    handled = true;
                    break;
            }
        }

        return handled;
    }
    #endregion

    public FiniteStateMachine<GameManager> GetFSM()
    {
        return (mFSM);
    }

    #region GameModes

    public void StartCup()
    {
        canPause = true;
        mFSM.ChangeState(PreMatchState.Instance);
    }

    public void SetupCup()
    {
        canPause = true;

        // A cup needs at least one ticket to start, but the ticket is only removed in
        // SetupCupStep3 once enough opponents are found.
        if(PlayerManager.Instance.LocalPlayer.Tickets > 0)
        {
            Google.analytics.logEvent("Mode Selection", "Online Cup", "Selected");
        
            Analytics.CustomEvent("OnlineCup");

            GameObjectPool.Instance.PanelManager_Menu.BringIn("Panel_None");

            IsShowingLoadingScreen = true;

            LoadingScript.Instance.Show(Strings.Get(StringsKeys.Text_SearchCupOpponents));

            OpponentManager.Instance.FillCupOpponents(SetupCupStep2);
        }
        else
        {
            Debug.Log("Not enough tickets");

            // Without tickets the player is offered an ad for tickets. If the ticketsForCup
            // placement is not ready, a failure popup is queued and one ticket is granted.
            Action watchAdAction = () => 
            {
                if(UnityEngine.Advertisements.Advertisement.IsReady("ticketsForCup"))
                {
                    var options = new UnityEngine.Advertisements.ShowOptions {resultCallback = HandleShowResult};
                    UnityEngine.Advertisements.Advertisement.Show("ticketsForCup", options);
                }
                else
                {
                    PopupScript.Instance.EnqueueShow(new PopupItem(Strings.Get(StringsKeys.Buy_Credits_Failed_Title), Strings.Get(StringsKeys.Buy_Credits_Failed), StringsKeys.Button_Ok, () => {}, () => {}));
                    PlayerManager.Instance.LocalPlayer.AddTickets(1);
                }
            };

            PopupScript.Instance.EnqueueShow(new PopupItem(Strings.Get(StringsKeys.Buy_Credits_Title), Strings.Get(StringsKeys.Buy_Credits), StringsKeys.Text_Yes, watchAdAction, StringsKeys.Text_No, () => {}, () => {} ) );
        }
    }

    /// <summary>
    /// Only a finished ad pays out: three tickets, a status view refresh and a save. Skipped or
    /// failed ads only log.
    /// </summary>
    void HandleShowResult (UnityEngine.Advertisements.ShowResult result)
    {
        switch (result)
        {
            case UnityEngine.Advertisements.ShowResult.Finished:
                Debug.Log ("The ad was successfully shown.");
                PopupScript.Instance.EnqueueShow(new PopupItem(Strings.Get(StringsKeys.Buy_Credits_Congrats_Title), Strings.Get(StringsKeys.Buy_Credits_Congrats), StringsKeys.Button_Ok, () => { }, () => { }) );
                PlayerManager.Instance.LocalPlayer.AddTickets(3);
                GameObjectPool.Instance.View_Status.Refresh();
                PlayerManager.Instance.SavePlayer();
                break;
            case UnityEngine.Advertisements.ShowResult.Skipped:
                Debug.Log ("The ad was skipped before reaching the end.");
                break;
            case UnityEngine.Advertisements.ShowResult.Failed:
                Debug.LogError ("The ad failed to be shown.");
                break;
        }
    }

    /// <summary>
    /// On failure the loading screen is hidden and an error popup is queued whose action returns to
    /// the online mode panel. On success the loading screen is completed and then calls
    /// SetupCupStep3.
    /// </summary>
    void SetupCupStep2(bool success)
    {
        if (success == false)
        {
            LoadingScript.Instance.Hide();
            IsShowingLoadingScreen = false;

            Action action = () =>
            {
                GameObjectPool.Instance.PanelManager_Menu.BringIn("Panel_OnlineModeSelection");
            };

            PopupScript.Instance.EnqueueShow(new PopupItem(Strings.Get(StringsKeys.ServerMsg_Error_Title), Strings.Get(StringsKeys.ServerMsg_Error), StringsKeys.Button_Ok, ()=>{}, action));
        }
        else
        {
            LoadingScript.Instance.Complete(SetupCupStep3);
        }
    }

    void SetupCupStep3 ()
    {
        Debug.Log(OpponentManager.Instance.GetNumOpponents());

        // The cup starts only with at least 16 opponents. With fewer, the request is recorded, and
        // when an opponent is added OnAddedOpponentHandler reruns SetupCup, ticket check and
        // opponent fetch included.
        if (OpponentManager.Instance.GetNumOpponents() >= 16)
        {
            PlayerManager.Instance.LocalPlayer.RemoveTickets(1);
            MatchManager.Instance.PlayGameMode(GameModeType.Cup);
            mFSM.ChangeState(CupBracketState.Instance);

            GameObjectPool.Instance.PanelManager_Menu.BringIn("Panel_Cup");
        }
        else
        {
            Debug.Log("No opponents found!");

            RequestedPlayersForGameMode = true;
            RequestedGameMode = GameModeType.Cup;
        }

        // Cleared on both paths, including the one where the mode did not start.
        IsShowingLoadingScreen = false;
    }

    public void QuickMatch()
    {
        canPause = true;

        Google.analytics.logPageView("QuickMatch");
        Google.analytics.logEvent("Mode Selection", "Quick Match", "Selected");
        
        Analytics.CustomEvent("QuickMatch");

        // The game mode is chosen before the state change to PreMatchState.
        MatchManager.Instance.PlayGameMode(GameModeType.QuickMatch);
        mFSM.ChangeState(PreMatchState.Instance);
    }


    public void RankedMatch()
    {
        canPause = true;

        Google.analytics.logPageView("RankedMatch");
        Google.analytics.logEvent("Mode Selection", "Ranked Match", "Selected");
        
        Analytics.CustomEvent("RankedMatch");

        GameObjectPool.Instance.PanelManager_Menu.BringIn("Panel_None");

        IsShowingLoadingScreen = true;

        LoadingScript.Instance.Show(Strings.Get(StringsKeys.Text_SearchRankedOpponent));

        // Follows the same chain as the cup: RankedMatchStep2 handles the fetch result, and
        // RankedMatchStep3 runs once the loading screen completes. No ticket is involved.
        OpponentManager.Instance.FillRankedMatchOpponent(RankedMatchStep2);
    }

    void RankedMatchStep2(bool success)
    {
        if (success == false)
        {
            LoadingScript.Instance.Hide();
            IsShowingLoadingScreen = false;

            Action action = () =>
            {
                GameObjectPool.Instance.PanelManager_Menu.BringIn("Panel_OnlineModeSelection");
            };

            PopupScript.Instance.EnqueueShow(new PopupItem(Strings.Get(StringsKeys.ServerMsg_Error_Title), Strings.Get(StringsKeys.ServerMsg_Error), StringsKeys.Button_Ok, ()=>{}, action));
        }
        else
        {
            LoadingScript.Instance.Complete(RankedMatchStep3);
        }
    }

    void RankedMatchStep3 ()
    {
        // A ranked match needs only one opponent.
        if (OpponentManager.Instance.GetNumOpponents() >= 1)
        {
            MatchManager.Instance.PlayGameMode(GameModeType.RankedMatch);
            mFSM.ChangeState(PreMatchState.Instance); 
        }
        else
        {
            Debug.Log("No opponents found!");

            RequestedPlayersForGameMode = true;
            RequestedGameMode = GameModeType.RankedMatch;         
        }

        IsShowingLoadingScreen = false;
    }

    void OnAddedOpponentHandler()
    {
        // The request is cleared before the retry, so only the next added opponent retries the
        // recorded mode; a retry that still finds too few records it again.
        if (RequestedPlayersForGameMode == true)
        {
            RequestedPlayersForGameMode = false;

            switch (RequestedGameMode)
            {
                case GameModeType.Cup:
                    SetupCup();
                    break;

                case GameModeType.RankedMatch:
                    RankedMatch();
                    break;
            }
        }
    }

    public void Pause()
    {
        // Pause is refused during a scene fade or while canPause is false. A time scale of 0 also
        // makes Time.deltaTime 0, so Update keeps ticking the state machine with zero elapsed
        // time.
        if (GameObjectPool.Instance.SceneFader.IsFading == false && canPause == true)
        {
            IsPaused = true;

            Time.timeScale = 0f;
            FrozenHelper.EnableGO(GameObjectPool.Instance.PauseScreen, true);
        }
    }

    public void Resume()
    {
        // Resume has no guard and always restores a time scale of 1.
        IsPaused = false;

        Time.timeScale = 1f;
        FrozenHelper.EnableGO(GameObjectPool.Instance.PauseScreen, false);
    }

    public void QuitMatch()
    {
        // Resume runs first so the time scale is 1 again before the match is torn down.
        Resume();
        MatchManager.Instance.QuitMatch();
    }

    public void GoToCupPanel()
    {
        canPause = true;
        // Like StartCup, it allows pausing again before entering the cup bracket state.
        GameObjectPool.Instance.EntityGameManager.GetFSM().ChangeState(CupBracketState.Instance);
    }

    #endregion

    #region Buttons

    #region Menus
    public void btnModeSelection()
    {
        CurrentPanel = PanelsMenu.ModeSelection;
    }

    public void btnOnlineModeSelection()
    {
        CurrentPanel = PanelsMenu.OnlineModeSelection;
    }

    public void BtnRanking()
    {
        CurrentPanel = PanelsMenu.Ranking;
        PlayerManager.Instance.SendPlayer();
        GameObjectPool.Instance.View_Ranking.Refresh();

        Google.analytics.logPageView("Leaderboards");
        Google.analytics.logEvent("Main Menu", "Leaderboards", "Selected");
        
        Analytics.CustomEvent("Ranking");
    }

    public void btn_GoToProfile()
    {
        CurrentPanel = PanelsMenu.Profile;

        Google.analytics.logPageView("Profile");
        Google.analytics.logEvent("Main Menu", "Profile", "Selected");
        
        Analytics.CustomEvent("Profile");
    }

    public void MoreGames()
    {
        Google.analytics.logPageView("MoreGames");
        Google.analytics.logEvent("Main Menu", "More Games", "Selected");
        
        Analytics.CustomEvent("MoreGames");

        Application.OpenURL("market://search?q=pub:Example Games Studio");
    }

    public void ShowCredits()
    {
        CurrentPanel = PanelsMenu.Credits;

        Google.analytics.logPageView("Credits");
        Google.analytics.logEvent("Main Menu", "Credits", "Selected");
        
        Analytics.CustomEvent("Credits");
    }

    #endregion

    private void Event_AdMob_Received(string msg)
    {
        Debug.Log("AdMob - " + msg);
    }

    public void ToogleSound()
    {
        // While the more-apps page is flagged as showing, the sound button's state is toggled
        // instead of muting.
        if(IsShowingChartboostMoreApps == true)
        {
            GameObjectPool.Instance.View_MainMenu.btn_SoundOn.ToggleState();
        }
        else
        {
            SoundManager.Instance.Mute();
        }
    }

    public void Btn_GameCenter_ShowLeaderboards()
    {
        SocialPlatform.Instance.ShowLeaderboardUI();
    }

    public void btn_Retry()
    {
        // Quits and resets the current match before QuickMatch starts a new one in PreMatchState.
        MatchManager.Instance.QuitMatch();
        MatchManager.Instance.Reset();
        QuickMatch();
    }

    public void LikeFacebook()
    {
        Analytics.CustomEvent("Facebook");
        SoundManager.Instance.AudioSource_Button_Confirm.Play();
        Application.OpenURL("http://www.facebook.com/ExampleGamesStudio");

        Google.analytics.logEvent("Facebook", "Like", "Selected");
    }

    public void FollowTwitter()
    {
        Analytics.CustomEvent("Twitter");
        SoundManager.Instance.AudioSource_Button_Confirm.Play();
        Application.OpenURL("https://twitter.com/example_games");

        Google.analytics.logEvent("Twitter", "Follow", "Selected");
    }

    public void BtnBackToMenu()
    {
        Debug.Log("Back to Menu");

        CurrentPanel = PanelsMenu.MainMenu;

        GameObjectPool.Instance.PanelManager_Menu.BringIn("Panel_MainMenu");
        SoundManager.Instance.AudioSource_Button_Cancel.Play();
    }

    public void TapjoyConnectSuccess(string message)
    {
        Debug.Log("Tapjoy Connected! " + message);
    }

    public void TapjoyConnectFail(string message)
    {
        Debug.Log("Tapjoy Failed to connect! " + message);
    }
    #endregion

    void HandleFailedToLoadMoreAppsEvent (string errorMsg, string location)
    {
        Debug.Log("Failed to load More Apps at " + location + " " + errorMsg);

        Google.analytics.logEvent("MoreApps", "Show", "Failed");
    }

    void HandleFinishMoreAppsEventSuccess (string msg, string reason)
    {
        Debug.Log("Loaded More Apps");
        Google.analytics.logEvent("MoreApps", "Show", msg);
        // Clearing this flag lets Escape dispatch QuitGame again and restores normal muting in
        // ToogleSound.
        IsShowingChartboostMoreApps = false;
    }

    public void RateEvent()
    {
        SoundManager.Instance.AudioSource_Button_Confirm.Play();
        // The RatedGame flag is saved before the rate URL opens.
        PlayerPrefs.SetInt("RatedGame", 1);
        PlayerPrefs.Save();
        Application.OpenURL(Constants.RateUrl);
    }

    public void PlayTutorial()
    {
        GameObjectPool.Instance.PanelManager_Menu.BringIn("Panel_None");
        mFSM.ChangeState(TutorialState.Instance);
    }

    /// <summary>
    /// Index of the network tried first on the last ShowAds call; null until the first call.
    /// </summary>
    int? _adToShow;
    public void ShowAds(string zone)
    {
        if(_adToShow.HasValue == false)
        {
            // Range with int arguments excludes the upper bound, so the first call seeds 0, 1 or
            // 2.
            _adToShow = UnityEngine.Random.Range(0, 3);
        }

        // The step is 1 or 2, and mod 3 then always lands on a different index from the previous
        // call: from 2 with a step of 2 it is 4 mod 3, which is 1.
        _adToShow = _adToShow + UnityEngine.Random.Range(1, 3);
        _adToShow = _adToShow % 3;

        Debug.Log("---==== Show ad: " + _adToShow.Value);

        // Each index tries the three networks in a rotated order and moves to the next only when
        // one returns false. If all three return false, nothing is shown.
        switch(_adToShow.Value)
        {
            case 0:
                if(ShowAdmob() == false)
                {
                    if(ShowUnityAds(zone) == false)
                    {
                        ShowADC(zone);
                    }
                }
                break;

            case 1:
                if(ShowUnityAds(zone) == false)
                {
                    if(ShowADC(zone) == false)
                    {
                        ShowAdmob();
                    }
                }
                break;

            case 2:
                if(ShowADC(zone) == false)
                {
                    if(ShowAdmob() == false)
                    {
                        ShowUnityAds(zone);
                    }
                }
                break;
        }
    }

    bool ShowAdmob()
    {
        Debug.Log("ShowAdmob");

        // When no interstitial is ready, a new one is requested and false is returned so ShowAds
        // falls back to another network.
        if (AdMob.isInterstitialReady())
        {
            AdMob.displayInterstitial();
            return true;
        }
        else
        {
            AdMob.requestInterstitial("YOUR_ADMOB_GAMEOVER_AD_UNIT_ID", "YOUR_ADMOB_BOTTOM_AD_UNIT_ID");
            return false;
        }
    }

    bool ShowADC(string zone)
    {
        Debug.Log("ShowADC");

        // Returns the plugin's result for the zone key, so ShowAds falls back when it is false.
        return ADCAdManager.ShowVideoAdByZoneKey(zone, false, false);
    }

    bool ShowUnityAds(string zone)
    {
        Debug.Log("ShowUnityAds");

        // The zone argument is not used.
        if (UnityEngine.Advertisements.Advertisement.IsReady())
        {
            UnityEngine.Advertisements.Advertisement.Show();
            return true;
        }
        else
        {
            return false;
        }
    }
}
