using System.Collections.Generic;
using UnityEngine;
using RalviDex.Utils;

/// <summary>
/// The cup's bracket on Panel_Cup: the round, the player's fixture and the others, a Play button
/// and a Back button. The scene puts this view on an object active from the start (so it hears the
/// first round), sets txt_Fixtures (8 labels, the player's fixture first) and btn_Play (invoking
/// GameManager.StartCup), and has the Back button invoke GameManager.QuitMatch.
/// </summary>
public class CupBracketView : MonoBehaviour
{
    public SpriteText txt_Round;
    public SpriteText[] txt_Fixtures;
    public UIButton btn_Play;

    private void Awake()
    {
        // Awake, so the first round raised when the cup starts is already heard.
        Cup.OnNextRound += HandleOnNextRound;
        Cup.OnCupEnd += HandleOnCupEnd;
        Cup.OnQuitCup += HandleOnQuitCup;
        CupBracketState.OnShowCupBracketScreen += HandleOnShowCupBracketScreen;
        CupBracketState.OnBtnBackPressed += HandleOnBtnBackPressed;
    }

    private void OnDestroy()
    {
        Cup.OnNextRound -= HandleOnNextRound;
        Cup.OnCupEnd -= HandleOnCupEnd;
        Cup.OnQuitCup -= HandleOnQuitCup;
        CupBracketState.OnShowCupBracketScreen -= HandleOnShowCupBracketScreen;
        CupBracketState.OnBtnBackPressed -= HandleOnBtnBackPressed;
    }

    /// <summary>
    /// Raised as each round is drawn. After a semifinal loss the player's fixture in the Final round
    /// is the third-place match and the other fixture is the final.
    /// </summary>
    private void HandleOnNextRound(CupRound round, Fixture playerFixture, IList<Fixture> list, bool isPlayerEliminated)
    {
        txt_Round.Text = round.ToString();
        txt_Fixtures[0].Text = FixtureText(playerFixture);
        for (int i = 1; i < txt_Fixtures.Length; i++)
        {
            txt_Fixtures[i].Text = i <= list.Count ? FixtureText(list[i - 1]) : string.Empty;
        }
        btn_Play.gameObject.EnableGO(true);
    }

    private string FixtureText(Fixture fixture)
    {
        return fixture.Home.Name + " vs " + fixture.Away.Name;
    }

    private void HandleOnCupEnd(Medal medal, Opponent champion, Opponent third)
    {
        StringsKeys title = StringsKeys.CupResult_Lose_Title;
        StringsKeys text = StringsKeys.CupResult_Lose;
        switch (medal)
        {
            case Medal.Gold:
                title = StringsKeys.CupResult_Champion_Title;
                text = StringsKeys.CupResult_Champion;
                break;
            case Medal.Silver:
                title = StringsKeys.CupResult_SecondPlace_Title;
                text = StringsKeys.CupResult_SecondPlace;
                break;
            case Medal.Bronze:
                title = StringsKeys.CupResult_ThirdPlace_Title;
                text = StringsKeys.CupResult_ThirdPlace;
                break;
        }
        PopupScript.Instance.EnqueueShow(new PopupItem(Strings.Get(title), Strings.Get(text), StringsKeys.Button_Ok, () => { }, () => { }));
    }

    /// <summary>
    /// Raised when the bracket is entered after the cup has ended: only Back is left.
    /// </summary>
    private void HandleOnShowCupBracketScreen()
    {
        btn_Play.gameObject.EnableGO(false);
    }

    private void HandleOnBtnBackPressed()
    {
        GameObjectPool.Instance.EntityGameManager.QuitMatch();
    }

    /// <summary>
    /// Leaving the cup, whether it ended or not, resets it so the next cup starts from a new draw.
    /// </summary>
    private void HandleOnQuitCup()
    {
        MatchManager.Instance.CurrentGameMode.Reset();
        GameObjectPool.Instance.EntityGameManager.CurrentPanel = PanelsMenu.OnlineModeSelection;
        GameObjectPool.Instance.EntityGameManager.GetFSM().ChangeState(MenuState.Instance);
        GameObjectPool.Instance.PanelManager_Menu.BringIn("Panel_OnlineModeSelection");
    }
}
