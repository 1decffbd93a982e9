/*
 * Fills the end screen for cup and quick matches. Start hooks Fill to the static
 * MatchManager.onEndOfMatch, and Fill writes both names and the score when the match ends.
 * PrintResult and SetupButtons are public, and set the result text and the visible button group
 * when called from elsewhere.
 */
using UnityEngine;
using RalviDex.Utils;
using RalviDex;
using RalviDex.Network;

public class EndCupMatchView : MonoBehaviour
{
	public SpriteText txt_PlayerName_Home;
	public SpriteText txt_PlayerName_Away;
	public SpriteText txt_Score_Home;
	public SpriteText txt_Score_Away;

	public SpriteText txt_Congrats;
	public SpriteText sprite_Result;


	public GameObject buttons_Cup;
	public GameObject buttons_QuickMatch;


	private void Start()
	{
		// Subscribed in Start and removed in OnDestroy, so a destroyed view is not kept on the
		// static event.
		MatchManager.onEndOfMatch += this.Fill;
	}

	private void OnDestroy()
	{
		MatchManager.onEndOfMatch -= this.Fill;
	}

	private void Fill()
	{
		// Every end view here listens to the same static event, so this one returns for any other
		// mode.
		if(MatchManager.Instance.CurrentGameModeType != GameModeType.Cup && MatchManager.Instance.CurrentGameModeType != GameModeType.QuickMatch)
		{
			return;
		}
		txt_PlayerName_Home.Text = PlayerManager.Instance.LocalPlayer.PlayerName.TruncName(11);
		// The away name is copied from the in-match score view, so that label must already hold
		// it.
		txt_PlayerName_Away.Text = GameObjectPool.Instance.View_Score.text_Name_02.Text.TruncName(11);

		int home_goals = MatchManager.Instance.CurrentGameMode.GetCurrentGoals()[0];
		int away_goals = MatchManager.Instance.CurrentGameMode.GetCurrentGoals()[1];

		txt_Score_Home.Text = home_goals.ToString();
		txt_Score_Away.Text = away_goals.ToString();
	}

	public void PrintResult(bool win)
	{
		// White is set first and then replaced in both branches. Channels are divided by 255
		// because Color takes values from 0 to 1.
		sprite_Result.SetColor(new Color(1f, 1f, 1f));
		if (win){
			sprite_Result.Text = string.Format("{0}!", Strings.Get(StringsKeys.General_YOUWIN));
			sprite_Result.SetColor(new Color(3f / 255, 219f / 255, 4f / 255));
		}else {
			sprite_Result.Text = string.Format("{0}!", Strings.Get(StringsKeys.General_YOULOSE));
			Color c = new Color(255f/255, 194f/255, 47f/255);
			sprite_Result.SetColor(c);
		}
		if (win) {
			txt_Congrats.Text = Strings.Get(StringsKeys.Text_Congratulations);
		}
		else {
			txt_Congrats.Text = Strings.Get(StringsKeys.Text_DontGiveUp);
		}
	}

	public void SetupButtons(GameModeType mode)
	{
		// Any mode other than Cup or QuickMatch leaves both button groups as they were.
		switch(mode)
		{
			case GameModeType.Cup:
				buttons_QuickMatch.EnableGO(false);
				buttons_Cup.EnableGO(true);
				break;
			case GameModeType.QuickMatch:
				buttons_Cup.EnableGO(false);
				buttons_QuickMatch.EnableGO(true);
				break;
				
		}
	}
	
	#region UI Event Callback
	public void PostToFacebook()
	{
	}

	public void PostToTwitter()
	{
	}

	#endregion
}
