/*
 * Builds the menus and overlay screens. Menu places a panel manager under the menu camera and
 * stores it both in the pool and in MenuPanels, which every ToPanel button reads. It then adds one
 * panel per screen with its texts and buttons. Buttons with a null script are handed to
 * GameManager later by Build, while others call their own view. Ranking wires radio groups into
 * RankingView fields by name and makes the row prefabs, which go through Engine.MakeAsset. Screens
 * adds the server message, popup and loading overlays with their screens hidden.
 */
using System;
using UnityEngine;

/// <summary>
/// The scene's menus and message screens: the menu panels with their views and buttons, the ranking
/// and country prefabs, the popup, the loading screen and the server messages.
/// </summary>
public static partial class Scene
{
    static void Menu(GameObjectPool pool)
    {
        pool.SM_Menu = Add<SpriteManager>("SM_Menu", pool.CameraMenu.transform);
        UIPanelManager menu = Add<UIPanelManager>("UI_Menu", pool.CameraMenu.transform);
        pool.PanelManager_Menu = menu;
        // Must be set before the first ToPanel call below, which copies it into each button.
        MenuPanels = menu;
        // Panel_None is the manager's first panel child; the main menu is the second.
        Panel(menu, "Panel_None");

        MenuView view = Panel(menu, "Panel_MainMenu", typeof(MenuView)).GetComponent<MenuView>();
        Transform main = view.transform;
        pool.View_MainMenu = view;
        ToPanel(main, "Panel_ModeSelection", "btnModeSelection", StringsKeys.MainMenu_PlayButton);
        view.btn_Leaderboards = ToPanel(main, "Panel_Ranking", "BtnRanking", StringsKeys.MainMenu_LeaderBoardsButton);
        view.btn_Profile = ToPanel(main, "Panel_Profile", "btn_GoToProfile", StringsKeys.MainMenu_ProfileButton);
        ToPanel(main, "Panel_Credits", "ShowCredits", StringsKeys.MainMenu_CreditsButton);
        Button(main, null, "MoreGames", StringsKeys.MainMenu_MoreGamesButton);
        // Calls the main menu view's own handler. The field keeps the EZScreenPlacement added to
        // that button, not the button.
        view.btn_NoAds = Button(main, view, "Btn_Clik_BuyNoAds", StringsKeys.MainMenu_NoAdsButton).gameObject.AddComponent<EZScreenPlacement>();
        view.btn_NoAds.gameObject.AddComponent<HorizontalAlign>()._horizontalAlignType = HorizontalAlignType.Left;
        view.btn_SoundOn = Button<UIStateToggleBtn>(main, null, "ToogleSound");
        view.btn_SoundOn.gameObject.AddComponent<HorizontalAlign>()._horizontalAlignType = HorizontalAlignType.Right;
        view.btn_Rate = Button(main, null, "RateEvent");
        view.btn_GameCenter = Button(main, null, "Btn_GameCenter_ShowLeaderboards");
        // The field keeps the button's object, not the control.
        view._btn_Reset = Button(main, view, "ResetEvent").gameObject;
        Button(main, null, "LikeFacebook");
        Button(main, null, "FollowTwitter");

        Transform modes = Panel(menu, "Panel_ModeSelection");
        Texts(modes, StringsKeys.ModeSelec_ModeSelectionLabel, StringsKeys.QuickMatch_Desc);
        Button(modes, null, "QuickMatch", StringsKeys.ModeSelec_QuickMatchButton);
        Button(modes, null, "PlayTutorial");
        ToPanel(modes, "Panel_OnlineModeSelection", "btnOnlineModeSelection", StringsKeys.ModeSelec_OnlineModesButton);
        Back(modes);

        Transform online = Panel(menu, "Panel_OnlineModeSelection");
        Texts(online, StringsKeys.ModeSelec_ModeSelectionLabel, StringsKeys.OnlineModes_Desc);
        Button(online, null, "RankedMatch", StringsKeys.ModeSelec_RankedMatchButton);
        Button(online, null, "SetupCup", StringsKeys.ModeSelec_OnlineCupButton);
        Back(online);

        CupBracketView bracket = Panel(menu, "Panel_Cup", typeof(CupBracketView)).GetComponent<CupBracketView>();
        Text(bracket.transform, StringsKeys.Cup_OnlineCupLabel);
        bracket.btn_Play = Button(bracket.transform, null, "StartCup", StringsKeys.Button_Play);
        Button(bracket.transform, null, "QuitMatch", StringsKeys.Button_Back);
        // Eight labels, txt_Fixtures_0 to txt_Fixtures_7, set before Fill so Fill leaves that
        // field alone.
        bracket.txt_Fixtures = Labels(bracket.transform, "txt_Fixtures", 8);
        Fill(bracket);

        Ranking(pool, menu);

        StatusView status = SlidingPanel(menu, "Panel_Profile", typeof(StatusView)).GetComponent<StatusView>();
        pool.View_Status = status;
        Texts(status.transform, StringsKeys.Profile_ProfileStatsLabel, StringsKeys.Profile_OnlineCupsLabel, StringsKeys.Profile_RankedMatchLabel, StringsKeys.Profile_TotalScoreRankingLabel);
        Fill(status);
        Back(status.transform);

        Transform credits = Panel(menu, "Panel_Credits");
        Texts(credits, StringsKeys.Credits_Credits, StringsKeys.Credits_Producers, StringsKeys.Credits_Art, StringsKeys.Credits_Music, StringsKeys.Credits_Programming, StringsKeys.Credits_QA, StringsKeys.Credits_Translations);
        Back(credits);

        SelectPlayerNameView login = Panel(menu, "Panel_SelectPlayerName", typeof(SelectPlayerNameView)).GetComponent<SelectPlayerNameView>();
        // Named after the view's field instead of the key.
        login._txt_Title = Text(login.transform, StringsKeys.Login_EnterYourName, "_txt_Title");
        Text(login.transform, StringsKeys.Login_EnterYourName_Info);
        // The object is named "Name", so the command "type Name Ann" reaches this field.
        login._txt_Name = Add<UITextField>("Name", login.transform);
        login._btn_Ok = Button(login.transform, login, "OkEvent", StringsKeys.Button_Ok);

        SelectCountryView country = Panel(menu, "Panel_SelectCountry", typeof(SelectCountryView)).GetComponent<SelectCountryView>();
        Texts(country.transform, StringsKeys.CountrySelection_Title, StringsKeys.CountrySelection_Text, StringsKeys.Text_SelectedFlag);
        country.scrollList_Countries = Add<UIScrollList>("Country_List", country.transform);
        country._ps_SelectedFlag = Add<PackedSprite>("SelectedFlag", country.transform);
        country._btn_Ok = Button(country.transform, country, "OkEvent", StringsKeys.Button_Ok);
        CountryItem item = Prefab("CountryItem", typeof(CountryItem)).GetComponent<CountryItem>();
        // Each country row is itself a button that calls SelectFlag on its own CountryItem.
        UIButton select = item.gameObject.AddComponent<UIButton>();
        select.scriptWithMethodToInvoke = item;
        select.methodToInvoke = "SelectFlag";
        // Fill gives the prefab's unset fields their children before the view keeps the prefab's
        // object.
        country.prefabCountryEntry = Fill(item).gameObject;
    }

    /// <summary>
    /// A panel that slides in from the left edge, so its transition follows the screen's width.
    /// </summary>
    static Transform SlidingPanel(UIPanelManager manager, string name, Type view)
    {
        Transform panel = Panel(manager, name, view, typeof(HorizontalTransitionAlign));
        // The offset is the screen width read once, at build time. With a width of 1024 the panel
        // moves from x -1024 to 0.
        var slide = new AnimParams { vec = new Vector3(-ScreenSize.Instance.Width, 0f, 0f), vec2 = Vector3.zero };
        // This replaces any transitions the panel had with this single slide.
        panel.GetComponent<UIPanel>().Transitions.list = new[] { new EZTransition { animParams = new[] { slide } } };
        return panel;
    }

    static void Back(Transform panel)
    {
        // Each back button calls GameManager's BtnBackToMenu.
        Button(panel, null, "BtnBackToMenu", StringsKeys.Button_Back);
    }

    /// <summary>
    /// The leaderboard: three radio groups (mode, period, grouping), the first of each on, the
    /// titles, the player's own row and the row prefabs.
    /// </summary>
    static void Ranking(GameObjectPool pool, UIPanelManager menu)
    {
        RankingView ranking = SlidingPanel(menu, "Panel_Ranking", typeof(RankingView)).GetComponent<RankingView>();
        pool.View_Ranking = ranking;
        Text(ranking.transform, StringsKeys.Ranking_WorldRankingLabel);
        // Three groups of three, five and three radios, each with its first item on.
        Radios(ranking, "Modes", "Cup", StringsKeys.Ranking_OnlineCupButton, "Skilled", StringsKeys.Mode_Skilled, "Ranked", StringsKeys.Ranking_RankedMatchButton);
        Radios(ranking, "Periods", "RealTime", StringsKeys.Period_Now, "Daily", StringsKeys.Period_Daily, "Weekly", StringsKeys.Period_Weekly,
            "Monthly", StringsKeys.Period_Monthly, "General", StringsKeys.Period_AllTime);
        Radios(ranking, "Types", "User", StringsKeys.Text_Player, "Flag", StringsKeys.Text_Flag, "Device", StringsKeys.Text_OS);
        // Six title labels and four labels for the player's own row.
        ranking._lbl_Titles = Labels(ranking.transform, "_lbl_Titles", 6);
        ranking._lbl_UserDatas = Labels(ranking.transform, "_lbl_UserDatas", 4);
        ranking._scroll = Add<UIScrollList>("Ranking_List", ranking.transform);
        Back(ranking.transform);

        // The Flag prefab also gets a PackedSprite through the Companions table.
        ranking._prefab_Flag = Prefab("Flag", typeof(CountryFlag));
        ranking._prefab_Device = Prefab("Device", typeof(PackedSprite));
        ranking._prefab_UserCupItem = Fill(Prefab("UserCupItem", typeof(UserCupItem)).GetComponent<UserCupItem>()).gameObject;
        ranking._prefab_FlagCupItem = Fill(Prefab("FlagCupItem", typeof(FlagCupItem)).GetComponent<FlagCupItem>()).gameObject;
        ranking._prefab_DeviceCupItem = Fill(Prefab("DeviceCupItem", typeof(DeviceCupItem)).GetComponent<DeviceCupItem>()).gameObject;
        ranking._prefab_UserScoreItem = Fill(Prefab("UserScoreItem", typeof(UserScoreItem)).GetComponent<UserScoreItem>()).gameObject;
    }

    /// <summary>
    /// Radio buttons named "rd_" and the item, each set into the view's "_rd_" field, all calling
    /// Refresh; items come as name, label pairs.
    /// </summary>
    static void Radios(RankingView view, string group, params object[] items)
    {
        Transform parent = Obj(group, view.transform).transform;
        // Items go in pairs, name then label key. For "Modes", i = 0 makes rd_Cup with Value true,
        // then i = 2 and i = 4 make rd_Skilled and rd_Ranked with Value false.
        for (int i = 0; i < items.Length; i += 2)
        {
            UIRadioBtn radio = Button<UIRadioBtn>(parent, view, "Refresh", (StringsKeys)items[i + 1], "rd_" + items[i]);
            // All radios of one call share the group's name, which is also the name of their
            // parent object.
            radio.group = group;
            radio.Value = i == 0;
            // Needs a public field "_rd_" plus the item's name on RankingView. If there is none,
            // GetField gives null and SetValue throws.
            typeof(RankingView).GetField("_rd_" + items[i]).SetValue(view, radio);
        }
    }

    /// <summary>
    /// An asset outside the scene that Instantiate copies into it.
    /// </summary>
    static GameObject Prefab(string name, params Type[] components)
    {
        // Made through Obj like any root, so it starts inactive and is listed in Roots.
        GameObject prefab = Obj(name, null, components);
        Engine.MakeAsset(prefab);
        return prefab;
    }

    /// <summary>
    /// Screens over everything, on objects kept active with the screen (hidden at start) as child.
    /// </summary>
    static void Screens(GameObjectPool pool)
    {
        ServerMessagesView messages = Add<ServerMessagesView>("View_ServerMessages", null);
        pool.View_ServerMessages = messages;
        // The message view brings its own camera, and its text and OK button hang under it.
        messages.Camera_View = Cam("Camera_ServerMessages", messages.transform);
        messages.txt_Messgae = Add<SpriteText>("txt_Messgae", messages.Camera_View.transform);
        Button(messages.Camera_View.transform, messages, "Hide", StringsKeys.Button_Ok);

        PopupScript popup = Add<PopupScript>("Popup", null);
        popup.screen_Popup = Obj("Screen_Popup", popup.transform);
        Transform window = popup.screen_Popup.transform;
        popup.txt_Title = Add<SpriteText>("Popup_Title", window);
        popup.txt_Text = Add<SpriteText>("Popup_Text", window);
        // Popup buttons take explicit names and no label key. Their texts are separate SpriteText
        // children that the popup's fields point to.
        popup.btn_Button1 = Button<UIButton>(window, popup, "Button1Event", null, "Popup_Button1");
        popup.txt_Button1 = Add<SpriteText>("Popup_Button1_Text", popup.btn_Button1.transform);
        popup.btn_Button2 = Button<UIButton>(window, popup, "Button2Event", null, "Popup_Button2");
        popup.txt_Button2 = Add<SpriteText>("Popup_Button2_Text", popup.btn_Button2.transform);
        // Hidden before activation, while the Popup object itself stays active.
        popup.screen_Popup.SetActive(false);

        LoadingScript loading = Add<LoadingScript>("Loading", null);
        loading.screen_Loading = Obj("Screen_Loading", loading.transform);
        loading.txt_Message = Add<SpriteText>("txt_Loading", loading.screen_Loading.transform);
        // The loading screen starts hidden in the same way under an active Loading object.
        loading.screen_Loading.SetActive(false);
    }
}
