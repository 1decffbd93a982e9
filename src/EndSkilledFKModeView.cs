/*
 * Writes "Score: N" from goal index 0 whenever any match ends, since Fill has no game mode check.
 */
using UnityEngine;

public class EndSkilledFKModeView : MonoBehaviour
{
	public SpriteText text_Score;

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
		text_Score.Text = "Score: " + MatchManager.Instance.CurrentGameMode.GetCurrentGoals()[0].ToString();
	}
}
