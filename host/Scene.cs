/*
 * Builds the game's scene in code. Each root object is created inactive and recorded in Roots.
 * Build creates the objects in a fixed order, with GameManager and then UIManager last, and then
 * wires up the links that could not exist when their owners were made. Those links are the cup
 * button's panel manager and every button whose script was left null for GameManager. It then
 * gives null public arrays, lists and strings empty values on every script, and finally activates
 * the roots in creation order. Roots, MenuPanels, ToCup and ToGameManager are filled while
 * building and read at its end. Nothing shown clears them, so Build is meant to run once.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds in code what the engine's scene file would hold: the objects the game's scripts look up
/// or are given in the inspector, with the public fields the inspector sets. Everything is made
/// inactive and woken at the end, in creation order, so Awake sees its fields set as after loading.
/// </summary>
public static partial class Scene
{
    /// <summary>
    /// The goal mouth worked out from the area boxes below: three columns 2.44 wide centred at
    /// -2.44, 0 and 2.44 span x from -3.66 to 3.66. Two rows 1.22 tall at 0.61 and 1.83 span y from
    /// 0 to 2.44. That puts the centre at height 1.22 on the goal line at z 20.
    /// </summary>
    static readonly Vector3 GoalCentre = new Vector3(0f, 1.22f, 20f);

    /// <summary>
    /// Components a script expects beside it on its object.
    /// </summary>
    static readonly Dictionary<Type, Type> Companions = new Dictionary<Type, Type>
    {
        { typeof(CountryFlag), typeof(PackedSprite) },
        { typeof(TurnIcon), typeof(PackedSprite) },
        { typeof(PrgBarPower), typeof(UIProgressBar) },
        { typeof(Barrier), typeof(Animator) },
        { typeof(GoalKeeperScript), typeof(Animator) },
        { typeof(SceneFadeInOut), typeof(PackedSprite) },
    };

    /// <summary>
    /// Every parentless object in creation order. Activation at the end of Build follows this
    /// order, and prefabs made through Obj are listed here too.
    /// </summary>
    static readonly List<GameObject> Roots = new List<GameObject>();
    /// <summary>
    /// Set by Menu. ToPanel reads it, so the menu's panel manager must exist before any ToPanel
    /// call.
    /// </summary>
    static UIPanelManager MenuPanels;
    /// <summary>
    /// The end-of-cup button is made by MatchScreens before Menu sets MenuPanels, so Build links
    /// its panel manager afterwards.
    /// </summary>
    static UIBtnChangePanel ToCup;

    /// <summary>
    /// Buttons that invoke GameManager, whose object is made last but one so that its Start (which
    /// enters the first state) comes after the other Starts of the first frame.
    /// </summary>
    static readonly List<UIControl> ToGameManager = new List<UIControl>();

    public static void Build()
    {
        GameObjectPool pool = Add<GameObjectPool>("GameObjectPool", null);
        Sounds();
        Add<PlayerManager>("PlayerManager", null);
        Pitch(pool);
        Cameras(pool);
        Hud(pool);
        MatchScreens(pool);
        Menu(pool);
        // This runs only after Menu, because MenuPanels is still null while MatchScreens creates
        // ToCup.
        ToCup.panelManager = MenuPanels;
        Screens(pool);

        pool.EntityGameManager = Add<GameManager>("GameManager", null);
        // Updated after GameManager, so the aim follows a tap before the tap commits it.
        pool.GameUIManager = Add<UIManager>("UIManager", null);
        // Controls created with a null script now get the GameManager that has just been made.
        foreach (UIControl control in ToGameManager)
        {
            control.scriptWithMethodToInvoke = pool.EntityGameManager;
        }
        // Passing true reaches scripts on inactive children as well. This runs before activation,
        // so each Awake already sees the empty arrays, lists and strings.
        foreach (GameObject root in Roots)
        {
            foreach (MonoBehaviour m in root.GetComponentsInChildren<MonoBehaviour>(true))
            {
                Defaults(m);
            }
        }
        // Waking the roots here, in creation order, is what runs their Awake calls in the order
        // the scene was built.
        foreach (GameObject root in Roots)
        {
            root.SetActive(true);
        }
    }

    #region Helpers

    /// <summary>
    /// A new object under parent with the given components; with no parent, a root of the scene.
    /// </summary>
    static GameObject Obj(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name);
        if (parent == null)
        {
            // Only roots are switched off. Children stay active themselves and wake together with
            // their root.
            go.SetActive(false);
            Roots.Add(go);
        }
        else
        {
            // Passing false keeps the child's local transform, so a new child sits at its parent's
            // origin.
            go.transform.SetParent(parent, false);
        }
        foreach (Type type in components)
        {
            if (Companions.ContainsKey(type))
            {
                // The companion goes on first, so a Barrier object gets its Animator before the
                // Barrier script is added.
                go.AddComponent(Companions[type]);
            }
            go.AddComponent(type);
        }
        return go;
    }

    static T Add<T>(string name, Transform parent) where T : Component
    {
        return Obj(name, parent, typeof(T)).GetComponent<T>();
    }

    static GameObject At(GameObject go, Vector3 position, Vector3 lookAt)
    {
        go.transform.position = position;
        // Skipped when both points are equal, because LookRotation gets no direction from a zero
        // vector.
        if (lookAt != position)
        {
            go.transform.rotation = Quaternion.LookRotation(lookAt - position);
        }
        return go;
    }

    static GameObject Box(string name, Transform parent, Vector3 position, Vector3 size, Vector3 center, bool trigger, params Type[] components)
    {
        GameObject go = Obj(name, parent, components);
        // The position is set in world space after parenting. The collider's size and centre are
        // in the object's local space.
        go.transform.position = position;
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.center = center;
        box.isTrigger = trigger;
        return go;
    }

    /// <summary>
    /// A label; with a key, AutoSetString gives it that string and it is named after the key.
    /// </summary>
    static SpriteText Text(Transform parent, StringsKeys key, string name = null)
    {
        // With no name given, the object takes the key's enum name.
        SpriteText text = Add<SpriteText>(name ?? key.ToString(), parent);
        text.gameObject.AddComponent<AutoSetString>()._key = key;
        return text;
    }

    static void Texts(Transform parent, params StringsKeys[] keys)
    {
        foreach (StringsKeys key in keys)
        {
            Text(parent, key);
        }
    }

    /// <summary>
    /// A control named after the method it invokes (script null: GameManager's), labelled by key.
    /// </summary>
    static T Button<T>(Transform parent, MonoBehaviour script, string method, StringsKeys? label = null, string name = null) where T : UIControl
    {
        T button = Add<T>(name ?? method, parent);
        button.scriptWithMethodToInvoke = script;
        button.methodToInvoke = method;
        if (script == null)
        {
            // Remembered so that Build can point it at GameManager once that object exists.
            ToGameManager.Add(button);
        }
        if (label.HasValue)
        {
            Text(button.transform, label.Value);
        }
        return button;
    }

    static UIButton Button(Transform parent, MonoBehaviour script, string method, StringsKeys? label = null)
    {
        return Button<UIButton>(parent, script, method, label);
    }

    /// <summary>
    /// A menu button bringing in a panel, named "To_" and the panel, invoking GameManager's handler.
    /// </summary>
    static UIBtnChangePanel ToPanel(Transform parent, string panel, string method, StringsKeys label)
    {
        // For example, ToPanel(main, "Panel_Ranking", "BtnRanking", ...) makes "To_Panel_Ranking",
        // which calls GameManager's BtnRanking and shows Panel_Ranking.
        UIBtnChangePanel button = Button<UIBtnChangePanel>(parent, null, method, label, "To_" + panel);
        button.panelManager = MenuPanels;
        button.panel = panel;
        return button;
    }

    static Transform Panel(UIPanelManager manager, string name, params Type[] components)
    {
        // The UIPanel goes on first and any view scripts after it, all on one child of the
        // manager.
        GameObject panel = Obj(name, manager.transform, typeof(UIPanel));
        foreach (Type type in components)
        {
            panel.AddComponent(type);
        }
        return panel.transform;
    }

    /// <summary>
    /// As in the inspector: each public field of the script still unset gets a child object named
    /// after the field, holding a component of the field's type.
    /// </summary>
    static T Fill<T>(T script) where T : MonoBehaviour
    {
        // Only public instance fields are filled. Fields already set by the builder are skipped,
        // and value-type fields box to non-null values and are skipped too. Fields of any other
        // reference type stay null.
        foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (field.GetValue(script) != null)
            {
                continue;
            }
            if (field.FieldType == typeof(GameObject))
            {
                field.SetValue(script, Obj(field.Name, script.transform));
            }
            else if (field.FieldType == typeof(Transform))
            {
                field.SetValue(script, Obj(field.Name, script.transform).transform);
            }
            else if (typeof(Component).IsAssignableFrom(field.FieldType))
            {
                // A SpriteText field named txt_Name gets a child "txt_Name" holding a SpriteText.
                // Companions apply here as well, because the child is made through Obj.
                field.SetValue(script, Obj(field.Name, script.transform, field.FieldType).GetComponent(field.FieldType));
            }
        }
        return script;
    }

    /// <summary>
    /// Labels for an array field, named after the field and their index.
    /// </summary>
    static SpriteText[] Labels(Transform parent, string name, int count)
    {
        var labels = new SpriteText[count];
        for (int i = 0; i < count; i++)
        {
            // Five labels named "txt" become txt_0 to txt_4.
            labels[i] = Add<SpriteText>(name + "_" + i, parent);
        }
        return labels;
    }

    /// <summary>
    /// The serializer never leaves a public array, list or string null.
    /// </summary>
    static void Defaults(MonoBehaviour script)
    {
        // Runs after all Fill calls. Reference types other than arrays, List<> and string are left
        // null.
        foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type type = field.FieldType;
            if (field.GetValue(script) != null)
            {
                continue;
            }
            if (type.IsArray)
            {
                // An empty array of the field's element type, length 0.
                field.SetValue(script, Array.CreateInstance(type.GetElementType(), 0));
            }
            else if (type == typeof(string) || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                field.SetValue(script, type == typeof(string) ? "" : Activator.CreateInstance(type));
            }
        }
    }

    #endregion

    #region Objects

    /// <summary>
    /// One child per SoundClips member: sound tracks loop through MultipleLoopFX, effects play
    /// through DefaultFX.
    /// </summary>
    static void Sounds()
    {
        SoundManager sound = Add<SoundManager>("SoundManager", null);
        foreach (SoundClips member in Enum.GetValues(typeof(SoundClips)))
        {
            string name = member.ToString();
            // The name alone picks the kind: members ending in "Track" get a 60-second looping
            // clip and the rest a one-second clip.
            bool track = name.EndsWith("Track");
            AudioSource source = Source(name, sound.transform, track ? 60f : 1f);
            source.loop = track;
            if (track)
            {
                source.gameObject.AddComponent<MultipleLoopFX>();
            }
            else
            {
                // The effect's list holds just the clip of its own source.
                source.gameObject.AddComponent<DefaultFX>()._fxs = new[] { source.clip };
            }
        }
        // The two button sounds get their own short sources, apart from the SoundClips children.
        sound.AudioSource_Button_Confirm = Source("AudioSource_Button_Confirm", sound.transform, 0.3f);
        sound.AudioSource_Button_Cancel = Source("AudioSource_Button_Cancel", sound.transform, 0.3f);
    }

    static AudioSource Source(string name, Transform parent, float seconds)
    {
        AudioSource source = Add<AudioSource>(name, parent);
        // Each clip is named after its source, so show lists playing sounds by these names.
        source.clip = new AudioClip(name, seconds);
        return source;
    }

    static void Pitch(GameObjectPool pool)
    {
        Transform manager = Obj("KickPointsManager", null, typeof(KickPointsManager)).transform;
        // Three free-kick spots: the centre, and 7 m to each side 3 m closer to goal. The height
        // 0.11 equals the ball's radius set below, so a ball placed there rests on the ground.
        Vector3[] spots = { new Vector3(0f, 0.11f, 0f), new Vector3(-7f, 0.11f, 3f), new Vector3(7f, 0.11f, 3f) };
        for (int i = 0; i < spots.Length; i++)
        {
            Vector3 ball = spots[i];
            // Horizontal direction from ball to goal, with height dropped. For the spot at (-7,
            // 0.11, 3) it is (7, 0, 17) / 18.385, about (0.381, 0, 0.925).
            Vector3 toGoal = new Vector3(GoalCentre.x - ball.x, 0f, GoalCentre.z - ball.z).normalized;
            KickPoint point = At(Obj("KickPoint_" + i, manager, typeof(KickPoint)), ball, ball + toGoal).GetComponent<KickPoint>();
            point.ID = i;
            // The aiming camera sits 2.5 m behind the ball and 1.6 m up, looking at the goal
            // centre. The kick camera is close and low, looking at the ball, and the watching
            // camera is 6 m back and 3 m up.
            point.cam_aim = At(Obj("cam_aim", point.transform), ball - toGoal * 2.5f + Vector3.up * 1.6f, GoalCentre);
            point.cam_kick = At(Obj("cam_kick", point.transform), ball - toGoal * 1.2f + Vector3.up * 0.6f, ball);
            point.cam_watch = At(Obj("cam_watch", point.transform), ball - toGoal * 6f + Vector3.up * 3f, GoalCentre);
            // The wall marker stands on the ground 9.15 m along the line to goal and faces back
            // toward the ball. For spot 0 that is (0, 0, 9.15), where the Barrier object below is
            // placed.
            Vector3 wall = new Vector3(ball.x, 0f, ball.z) + toGoal * 9.15f;
            point.barrier = At(Obj("barrier", point.transform), wall, wall - toGoal);
        }

        GameObject soccerBall = Obj("SoccerBall", null, typeof(SphereCollider), typeof(Rigidbody), typeof(SoccerBall));
        soccerBall.transform.position = spots[0];
        soccerBall.tag = "Ball";
        soccerBall.GetComponent<SphereCollider>().radius = 0.11f;
        pool.SoccerBall = soccerBall.GetComponent<SoccerBall>();

        // The areas' names end in Left or Right for the outer columns and start with Top for the
        // upper row.
        Transform goal = Obj("Goal", null).transform;
        foreach (GoalArea area in Enum.GetValues(typeof(GoalArea)))
        {
            string name = area.ToString();
            // A member whose name starts with Top and ends with Left goes to (-2.44, 1.83, 20.3).
            // A name with neither ending goes to the middle column, and without Top to the bottom
            // row.
            float x = name.EndsWith("Left") ? -2.44f : name.EndsWith("Right") ? 2.44f : 0f;
            Vector3 at = new Vector3(x, name.StartsWith("Top") ? 1.83f : 0.61f, 20.3f);
            // Trigger boxes 2.44 by 1.22 and 0.6 deep, centred at z 20.3, so they cover z 20.0 to
            // 20.6 just behind the goal line.
            Box(name, goal, at, new Vector3(2.44f, 1.22f, 0.6f), Vector3.zero, true, typeof(GoalAreaScoreDetector)).GetComponent<GoalAreaScoreDetector>().AreaType = area;
        }

        // The collider's centre is lifted 0.95 so its 1.9 m height runs from the ground up. It
        // stands 0.4 m in front of the goal line.
        GameObject keeper = Box("GoalKeeper", null, new Vector3(0f, 0f, 19.6f), new Vector3(0.7f, 1.9f, 0.5f), new Vector3(0f, 0.95f, 0f), true, typeof(GoalKeeperScript));
        keeper.tag = "GK";
        pool.EntityGoalKeeper = keeper.GetComponent<GoalKeeperScript>();

        // Named after the keeper's dives; top row first, left (-x) to right.
        string[] dives = { "jump_top_left", "jump_top_middle", "jump_top_right", "jump_bottom_left", "jump_middle", "jump_bottom_right" };
        pool.CollidersJumpGK = Obj("CollidersJumpGK", null);
        for (int i = 0; i < dives.Length; i++)
        {
            // i % 3 - 1 gives columns -1, 0, 1, and i < 3 picks the top row. For i = 4,
            // jump_middle, the box lands at (0, 0.61, 19.9): a thin 0.05 plate just before the
            // goal line.
            Vector3 at = new Vector3((i % 3 - 1) * 2.44f, i < 3 ? 1.83f : 0.61f, 19.9f);
            Box(dives[i], pool.CollidersJumpGK.transform, at, new Vector3(2.44f, 1.22f, 0.05f), Vector3.zero, true).tag = "Collider_Jump_GK";
        }

        // Unlike the goal areas this collider is solid, not a trigger, and its 1.8 m height starts
        // at the ground.
        GameObject barrier = Box("Barrier", null, new Vector3(0f, 0f, 9.15f), new Vector3(2f, 1.8f, 0.4f), new Vector3(0f, 0.9f, 0f), false, typeof(Barrier));
        barrier.layer = 17;
        pool.PlayersBarrier = barrier.GetComponent<Barrier>();

        pool.PlayDetector = Add<PlayDetector>("PlayDetector", null);
        pool.Target = Obj("Target", null, typeof(Animator));
        pool.Arrow = Add<AimArrow>("AimArrow", null);
        pool.SceneFader = Add<SceneFadeInOut>("SceneFader", null);
        foreach (GoalColorFX colour in Enum.GetValues(typeof(GoalColorFX)))
        {
            // One effect object per GoalColorFX member, each told its own colour.
            Obj("FX_ScoreGoal_" + colour, null, typeof(Animator), typeof(FX_ScoreGoal)).GetComponent<FX_ScoreGoal>().colorFX = colour;
        }
    }

    static Camera Cam(string name, Transform parent = null)
    {
        Camera camera = Add<Camera>(name, parent);
        return camera;
    }

    static void Cameras(GameObjectPool pool)
    {
        pool.CameraGK = Cam("CameraGK");
        // Only this camera is placed. The others keep the default pose until game code moves them.
        At(pool.CameraGK.gameObject, new Vector3(0f, 1.5f, -3f), GoalCentre);
        pool.AimCamera = Cam("AimCamera");
        pool.AimCameraScript = pool.AimCamera.gameObject.AddComponent<CameraAim>();
        pool.KickCamera = Cam("KickCamera");
        pool.KickCameraScript = pool.KickCamera.gameObject.AddComponent<CameraAim>();
        pool.CameraWatchKick = Cam("CameraWatchKick");
        pool.CameraHUD = Cam("CameraHUD");
        pool.CameraScoreDefault = Cam("CameraScoreDefault");
        pool.CameraMenu = Cam("CameraMenu");
        pool.Camera_Menu_BG = Cam("Camera_Menu_BG");
    }

    /// <summary>
    /// The match overlay: pause, sound and no-ads buttons, the power bar and the pause screen.
    /// </summary>
    static void Hud(GameObjectPool pool)
    {
        // The HUD hangs under the HUD camera's root, so it wakes with that camera.
        HUDView hud = Add<HUDView>("View_HUD", pool.CameraHUD.transform);
        pool.View_HUD = hud;
        hud.btn_Pause = Button(hud.transform, null, "Pause");
        hud.btn_Pause.gameObject.AddComponent<HorizontalAlign>()._horizontalAlignType = HorizontalAlignType.Left;
        hud.btn_SoundOn = Button<UIStateToggleBtn>(hud.transform, null, "ToogleSound");
        hud.btn_SoundOn.gameObject.AddComponent<HorizontalAlign>()._horizontalAlignType = HorizontalAlignType.Right;
        hud.screen_Btn_NoAds = Obj("Screen_Btn_NoAds", hud.transform);
        // This button calls the HUD view itself, not GameManager.
        Button(hud.screen_Btn_NoAds.transform, hud, "Btn_Clik_BuyNoAds", StringsKeys.MainMenu_NoAdsButton);
        pool.PrgBar_Power = Add<PrgBarPower>("PrgBar_Power", hud.transform);

        pool.PauseScreen = Obj("PauseScreen", hud.transform);
        Text(pool.PauseScreen.transform, StringsKeys.Pause_PauseLabel);
        Button(pool.PauseScreen.transform, null, "Resume", StringsKeys.Pause_ResumeButton);
        hud.btn_Quit = Button(pool.PauseScreen.transform, null, "QuitMatch", StringsKeys.Pause_QuitButton);
    }

    /// <summary>
    /// The scoreboard, and the end screens under objects kept active so their views hear the end
    /// of the match.
    /// </summary>
    static void MatchScreens(GameObjectPool pool)
    {
        pool.SM_Score = Add<SpriteManager>("SM_Score", pool.CameraScoreDefault.transform);
        ScoreView_Default score = Add<ScoreView_Default>("View_Score", pool.CameraScoreDefault.transform);
        score.ScoreBoard_Player01 = Add<ScoreBoard>("ScoreBoard_Player01", score.transform);
        // The three marks are set before Fill, which then skips that field.
        score.ScoreBoard_Player01.Marks = new PackedSprite[3];
        for (int i = 0; i < 3; i++)
        {
            score.ScoreBoard_Player01.Marks[i] = Add<PackedSprite>("Mark_" + i, score.ScoreBoard_Player01.transform);
        }
        pool.View_Score = Fill(score);

        // The view is a root that stays active, while its screen is a child that holds the visible
        // parts.
        EndCupMatchView cup = Add<EndCupMatchView>("View_EndCupMatch", null);
        pool.View_EndCupMatch = cup;
        pool.Screen_EndCupMatch = Obj("Screen_EndCupMatch", cup.transform);
        Text(pool.Screen_EndCupMatch.transform, StringsKeys.EndOfMatch_EndOfMatchLabel);
        cup.buttons_Cup = Obj("buttons_Cup", pool.Screen_EndCupMatch.transform);
        ToCup = Button<UIBtnChangePanel>(cup.buttons_Cup.transform, null, "GoToCupPanel", StringsKeys.EndOfMatch_GoToCupBracket);
        ToCup.panel = "Panel_Cup";
        cup.buttons_QuickMatch = Obj("buttons_QuickMatch", pool.Screen_EndCupMatch.transform);
        Button(cup.buttons_QuickMatch.transform, null, "btn_Retry", StringsKeys.EndOfMatch_RETRY);
        Button(cup.buttons_QuickMatch.transform, null, "QuitMatch", StringsKeys.Button_Menu);
        // Any fields still unset get children moved under the screen, so hiding the screen hides
        // them as well.
        FillUnder(cup, pool.Screen_EndCupMatch.transform);

        EndRankedMatchView ranked = Add<EndRankedMatchView>("View_EndRankedMatch", null);
        pool.View_EndRankedMatch = ranked;
        pool.Screen_EndRankedMatch = Obj("Screen_EndRankedMatch", ranked.transform);
        Texts(pool.Screen_EndRankedMatch.transform, StringsKeys.EndOfMatch_EndOfMatchLabel, StringsKeys.EndOfMatch_PointsEarnedLabel, StringsKeys.EndOfMatch_TotalPointsLabel);
        Button(pool.Screen_EndRankedMatch.transform, null, "QuitMatch", StringsKeys.Button_Menu);
        FillUnder(ranked, pool.Screen_EndRankedMatch.transform);

        TutorialManager tutorial = Add<TutorialManager>("TutorialManager", null);
        EndSkilledFKModeView skilled = Add<EndSkilledFKModeView>("View_EndSkilledFKMode", null);
        tutorial.screen_EndSkilledFKMode = Obj("Screen_EndSkilledFKMode", skilled.transform);
        Text(tutorial.screen_EndSkilledFKMode.transform, StringsKeys.EndOfMatch_EndOfMatchLabel);
        Button(tutorial.screen_EndSkilledFKMode.transform, tutorial, "BackToMainMenu", StringsKeys.Button_Menu);
        FillUnder(skilled, tutorial.screen_EndSkilledFKMode.transform);
        // Hidden before activation, so the screen stays off when its root wakes.
        tutorial.screen_EndSkilledFKMode.SetActive(false);

        TutorialView hints = Add<TutorialView>("View_Tutorial", null);
        hints.screen_Tutorial = Obj("Screen_Tutorial", hints.transform);
        hints.PanelManager = Add<UIPanelManager>("Tutorial_Panels", hints.screen_Tutorial.transform);
        hints.txt_Message = Add<SpriteText>("txt_Tutorial", Panel(hints.PanelManager, "Panel_Tutorial"));
        // Hides the tutorial text's panel, which is its parent, while Panel_Empty stays active.
        hints.txt_Message.transform.parent.gameObject.SetActive(false);
        Panel(hints.PanelManager, "Panel_Empty");
    }

    /// <summary>
    /// Fill, with the new children under the view's screen rather than the view itself.
    /// </summary>
    static void FillUnder(MonoBehaviour view, Transform screen)
    {
        // Fill adds new children at the end. Suppose the view had one child, its screen, and Fill
        // adds three. Indices 1 to 3 are new, and taking index 1 three times moves each of them,
        // since every move shifts the rest down.
        int first = view.transform.childCount;
        Fill(view);
        while (view.transform.childCount > first)
        {
            view.transform.GetChild(first).SetParent(screen, false);
        }
    }

    #endregion
}
