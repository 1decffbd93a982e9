/*
 * Fills the end screen for ranked matches. Fill runs on the static MatchManager.onEndOfMatch,
 * writes the names and score, and requests an ad unless no-ads was bought. The three-argument
 * PrintResult, called from elsewhere, shows the points and plays the win or lose sound. It then
 * sets the result text through the one-argument overload.
 */
using UnityEngine;
using RalviDex.Utils;
using RalviDex;
using RalviDex.Network;

public class EndRankedMatchView : MonoBehaviour
{
	public SpriteText txt_PlayerName_Home;
	public SpriteText txt_PlayerName_Away;
	public SpriteText txt_Score_Home;
	public SpriteText txt_Score_Away;
	public SpriteText txt_PointsEarned;
	public SpriteText txt_PointsTotal;
	public SpriteText sprite_Result;
	private void Start()
	{
		MatchManager.onEndOfMatch += this.Fill;
	}

	private void OnDestroy()
	{
		MatchManager.onEndOfMatch -= this.Fill;
	}

	private void Fill()
	{
		if(MatchManager.Instance.CurrentGameModeType != GameModeType.RankedMatch)
		{
			return;
		}
		txt_PlayerName_Home.Text = PlayerManager.Instance.LocalPlayer.PlayerName.TruncName(11);
		// Unlike the cup view, the away name comes from the game mode's current opponent.
		txt_PlayerName_Away.Text = MatchManager.Instance.CurrentGameMode.CurrentOpponent.Name.TruncName(11);

		int home_goals = MatchManager.Instance.CurrentGameMode.GetCurrentGoals()[0];
		int away_goals = MatchManager.Instance.CurrentGameMode.GetCurrentGoals()[1];

		txt_Score_Home.Text = home_goals.ToString();
		txt_Score_Away.Text = away_goals.ToString();

		// ShowAds is passed "EndMatch". Once PurchasedNoAds is true, no ad is requested.
		if(StoreManager.Instance.PurchasedNoAds == false)
		{
			GameObjectPool.Instance.EntityGameManager.ShowAds("EndMatch");
		}
	}

	public void PrintResult(bool win)
	{
		sprite_Result.SetColor(new Color(1f, 1f, 1f));
		if (win){
			sprite_Result.Text = string.Format("{0}!", Strings.Get(StringsKeys.General_YOUWIN));
			sprite_Result.SetColor(new Color(3f / 255, 219f / 255, 4f / 255));
		}else {
			sprite_Result.Text = string.Format("{0}!", Strings.Get(StringsKeys.General_YOULOSE));
			Color c = new Color(255f/255, 194f/255, 47f/255);
			sprite_Result.SetColor(c);
		}
	}

	public void PrintResult(bool win, int earned, int total)
	{
		txt_PointsEarned.Text = earned.ToString();
		txt_PointsTotal.Text = total.ToString();

		// Zero counts as non-negative, so earned 0 gets the same colour as a gain. Only values
		// below zero, such as -15, get the loss colour.
		if(earned >= 0)
		{
			txt_PointsEarned.SetColor(new Color(11f/255, 218f / 255, 1f / 255));
		}
		else
		{
			txt_PointsEarned.SetColor(new Color(254f/255, 1f / 255, 3f / 255));
		}
		
		if(total >= 0)
		{
			txt_PointsTotal.SetColor(new Color(61f/255, 171f/255, 254f/255));
		}
		else
		{
			txt_PointsTotal.SetColor(new Color(254f/255, 1f / 255, 3f / 255));
		}
		
		if (win)
		{
			// The clip is named by the enum member's ToString, so renaming a SoundClips member
			// changes the name looked up.
			SoundManager.Instance.PlaySoundFX(SoundClips.sfx_MatchWin.ToString());
		}
		else
		{
			SoundManager.Instance.PlaySoundFX(SoundClips.sfx_MatchLose.ToString());
		}
		PrintResult(win);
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
