/*
 * Runs a single-elimination cup for the local player and 15 opponents, and scores each match as
 * alternating plays between the player's side (TeamA) and the opponent (TeamB). Start draws the
 * first fixtures. ScoreGoal and OnPlayEnd report each play, switch turns and decide when the match
 * ends. OnMatchEnd then calls GoToNextRound, which simulates the other fixtures and either builds
 * the next round or awards a medal, announcing it through the static events. Semifinal losers go
 * to a third-place match, which the player joins after losing a semifinal, and Reset removes the
 * handlers Start adds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RalviDex.Utils;
using RalviDex.FiniteStateMachine;

public class Cup : IGameMode {

	public delegate void NextRoundHandler(CupRound round, Fixture playerFixture, IList<Fixture> list, bool isPlayerEliminated);

	public static event NextRoundHandler OnNextRound;

	public delegate void EndOfCupHandler(Medal medal, Opponent champion, Opponent third);

	public static event EndOfCupHandler OnCupEnd;

	public delegate void QuitCupHandler();

	public static event QuitCupHandler OnQuitCup;

	public delegate void RestartModeHandler();

	public static event RestartModeHandler OnRestartMode;

	/// <summary>
	/// Before the first draw this is the pool of unplaced opponents; between rounds it collects the
	/// carried-forward sides of simulated fixtures, and index 0 becomes the player's next opponent.
	/// </summary>
	private IList<Opponent> OpponentsList = new List<Opponent>();
	private IList<Fixture> FixturesList = new List<Fixture>();
	/// <summary>
	/// Semifinal losers are kept here for the third-place match and cleared once that fixture is
	/// built.
	/// </summary>
	private List<Opponent> ConsolationOpponents = new List<Opponent>();

	private int ScoreTeamA;
	private int ScoreTeamB;
	private int Goals;

	private bool PreviousGoal = false;

	private Teams CurrentTurn = Teams.TeamA;

	private bool win = false;
	private bool HasScored = false;
	private bool EndOfMatch = false;

	//Fixtures
	private Fixture playerFixture;
	private bool IsChampion = false;
	private bool IsPlayerEliminated = false;

	public CupRound CurrentRound { get; private set; }
	private bool HasCupEnded = false;
	private Medal medal = Medal.None;

	/// <summary>
	/// Exchanges left in the match: it drops by one after both sides have played, and is refilled
	/// to 3 when the scores are level.
	/// </summary>
	public int KicksToGo = 3;

	//Vencedores
	private Opponent Champion;
	/// <summary>
	/// Champion and ThirdPlace are only assigned when the cup is settled at the final or the
	/// third-place match, and are passed to OnCupEnd.
	/// </summary>
	private Opponent ThirdPlace;
	//Score Multiple by Curve
	int numKicks = 0;
	int curveAux = 0;
	int multiplier = 1;

	/// <summary>
	/// Only the first 15 entries are copied, so the list needs at least 15; with the player that
	/// makes 16 sides and eight first-round fixtures.
	/// </summary>
	public override void Start (IList<Opponent> opponents)
	{
		for(int i = 0; i < 15; i++)
		{
			OpponentsList.Add(opponents[i]);
		}
		CreateInitialFixtures();

		KickPointsManager.Instance.SetKickPoint(GameObjectPool.Instance.AimCamera.gameObject,
		                                        GameObjectPool.Instance.KickCamera.gameObject,
		                                        GameObjectPool.Instance.CameraWatchKick.gameObject,
		                                        GameObjectPool.Instance.Arrow.gameObject,
		                                        GameObjectPool.Instance.SoccerBall.gameObject,
		                                        GameObjectPool.Instance.PlayersBarrier.gameObject, false);

		FrozenHelper.EnableGO(GameObjectPool.Instance.CameraScoreDefault.gameObject, true);
		FrozenHelper.EnableGO(GameObjectPool.Instance.Screen_EndCupMatch, false);
		FrozenHelper.EnableGO(GameObjectPool.Instance.Screen_EndRankedMatch, false);

		// Both subscriptions are removed in Reset.
		SoccerBall.OnBallCurling += HandleOnBallCurling;
		SceneFadeInOut.onFadeClearEnd += HandleonFadeClearEnd;

		Multiplier_GoalSequence[0] = 0;
		Multiplier_GoalSequence[1] = 0;

		Multiplier_Curve[0] = 1;
		Multiplier_Curve[1] = 1;

		Bonus_GoalSpot[0] = 0;
		Bonus_GoalSpot[1] = 0;

		HasScored = false;
		IsPlayerInversed = false;
	}

	/// <summary>
	/// The gap is absolute, and each event whose curve is more than one unit from curveAux doubles
	/// the multiplier once and advances curveAux by one; curves of 1.5 then 2.5 give 2 then 4. The
	/// result goes to the side on turn, and events are ignored once the play has scored.
	/// </summary>
	void HandleOnBallCurling (float curve)
	{
		if(HasScored){ return; }
		float comp = Mathf.Abs(curveAux - curve);
		if(comp > 1)
		{
			multiplier *= 2;
			curveAux++;
		}
		if(CurrentTurn == Teams.TeamA)
		{
			Multiplier_Curve[0] = multiplier;
		}
		else if(CurrentTurn == Teams.TeamB)
		{
			Multiplier_Curve[1] = multiplier;
		}
	}

	/// <summary>
	/// When no further round follows, the cup is marked finished (read by Exit) and OnCupEnd gets
	/// the medal and placings; the win or lose sound plays in either case.
	/// </summary>
	public override void OnMatchEnd()
	{
		if(!GoToNextRound())
		{
			HasCupEnded = true;
			if(OnCupEnd != null)
			{
				OnCupEnd.Invoke(medal, Champion, ThirdPlace);
			}
		}
		if(win)
		{
			SoundManager.Instance.PlaySoundFX(SoundClips.sfx_MatchWin.ToString());
		}
		else
		{
			SoundManager.Instance.PlaySoundFX(SoundClips.sfx_MatchLose.ToString());
		}
	}
	
	/// <summary>
	/// Shows the end-of-match screen after a fade, but only once OnPlayEnd has flagged the match as
	/// over.
	/// </summary>
	void HandleonFadeClearEnd ()
	{		
		if(EndOfMatch)
		{
			FrozenHelper.EnableGO(GameObjectPool.Instance.Screen_EndCupMatch, true);	
			GameObjectPool.Instance.View_EndCupMatch.PrintResult(win);
			GameObjectPool.Instance.View_EndCupMatch.SetupButtons(GameModeType.Cup);
		}
	}
		
	/// <summary>
	/// The player wins only with a higher TeamA score, so a tie counts as a loss. Progress is
	/// credited and saved, and the method returns true when another round is built and false when
	/// the cup is settled.
	/// </summary>
	private bool GoToNextRound()
	{
		bool evolve = false;
		
		win = ScoreTeamA > ScoreTeamB ? true : false;

		if(Constants.AlwaysWin)
		{
			win = true;
		}

		// The level is floored before and after the awards, and a popup is queued if the whole
		// number rises: 2.8 before and 3.1 after gives 3 > 2.
		float oldLevel = Mathf.Max(1,Mathf.Floor(PlayerManager.Instance.LocalPlayer.Level));

		PlayerManager.Instance.AddSkilled(ScoreTeamA);
		
		PlayerManager.Instance.SavePlayer();
		PlayerManager.Instance.SendPlayer();
		
		// Taken at the final or the third-place match, or on any loss; otherwise the player
		// advances.
		if(IsEndOfCup() || !win)
		{
			Debug.Log("Current Round: " + CurrentRound);
			evolve = false;

			// Losing the final, unless already eliminated and playing for third, earns silver;
			// simulating the third-place match leaves its carried-forward side at
			// OpponentsList[0].
			if(CurrentRound == CupRound.Final && !win && !IsPlayerEliminated)
			{
				Debug.Log("You've got a Silver Medal!");
				PlayerManager.Instance.AddSilver(1);
				PlayerManager.Instance.LocalPlayer.AddTickets(2);
				medal = Medal.Silver;
				SimulateResults();
				Champion = playerFixture.Away;
				ThirdPlace = OpponentsList[0];
			}
			else if (CurrentRound == CupRound.SemiFinal)
			{
				Debug.Log("Play the 3rd Position Match! ");
				IsPlayerEliminated = true;
				evolve = true;
				SimulateResults();
				CreateNextFixtures();
			}
			else if(win)
				{
					// Reaching here means the last match was won: the final if not eliminated,
					// otherwise the third-place match, where simulating the final leaves its
					// carried-forward side at OpponentsList[0].
					if(!IsPlayerEliminated)
					{
						IsChampion = true;
						Debug.Log("You've got a Golden Medal!");
						PlayerManager.Instance.AddGold(1);
						PlayerManager.Instance.LocalPlayer.AddTickets(3);
						medal = Medal.Gold;
						SimulateResults();
						Champion = playerFixture.Home;
						ThirdPlace = OpponentsList[0];
					}
					else
					{
						Debug.Log("You've got a Bronze Medal!");
						PlayerManager.Instance.AddBronze(1);
						PlayerManager.Instance.LocalPlayer.AddTickets(1);
						medal = Medal.Bronze;
						foreach(Fixture fixx in FixturesList)
						{
							Debug.Log(fixx.Home.Name + " vs " + fixx.Away.Name);
						}
						Debug.Log(playerFixture.Home.Name + " vs " + playerFixture.Away.Name);
						SimulateResults();
						Champion = OpponentsList[0];
						ThirdPlace = playerFixture.Home;
					}
				}
				else
				{
					medal = Medal.None;
					Debug.Log("You've got no medal...");
					// After a third-place loss the final is still simulated to name the champion;
					// a loss in an earlier round sets no placings.
					if(IsPlayerEliminated)
					{
						SimulateResults();
						Champion = OpponentsList[0];
						if(win)
						{
							ThirdPlace = playerFixture.Home;
						}
						else
						{
							ThirdPlace = playerFixture.Away;
						}
					}
				}
			// Saved again so the medal and ticket awards persist.
			PlayerManager.Instance.SavePlayer();
			PlayerManager.Instance.SendPlayer();
		}
		else
		{
			// A match won before the end: the other fixtures are simulated and the next round is
			// drawn.
			evolve = true;
			SimulateResults();
			CreateNextFixtures();
		}

		if(Mathf.Floor(PlayerManager.Instance.LocalPlayer.Level) > oldLevel)
		{
			PopupScript.Instance.EnqueueShow(new PopupItem(Strings.Get(StringsKeys.Title_LevelUp),string.Format(Strings.Get(StringsKeys.Text_LevelUp),Mathf.Floor(PlayerManager.Instance.LocalPlayer.Level)),StringsKeys.Button_Ok,delegate() {},delegate() {}));
		}
		return evolve;
	}
	
	/// <summary>
	/// Puts the cup back to the round of 8 with empty lists and base multipliers, removes the
	/// handlers Start added, then raises OnRestartMode.
	/// </summary>
	public override void Reset ()
	{
		playerFixture = null;
		OpponentsList.Clear();
		FixturesList.Clear();
		ConsolationOpponents.Clear();
		IsChampion = false;
		IsPlayerEliminated = false;
		CurrentRound = CupRound.RoundOf8;
		medal = Medal.None;
		HasCupEnded = false;
		EndOfMatch = false;
		ScoreTeamA = 0;
		ScoreTeamB = 0;
		KicksToGo = 3;

		Multiplier_GoalSequence[0] = 0;
		Multiplier_GoalSequence[1] = 0;
		
		Multiplier_Curve[0] = 1;
		Multiplier_Curve[1] = 1;
		
		Bonus_GoalSpot[0] = 0;
		Bonus_GoalSpot[1] = 0;

		HasScored = false;

		curveAux = 0;
		multiplier = 1;

		IsPlayerInversed = false;

		GameObjectPool.Instance.AimCameraScript.Reset();

		SoccerBall.OnBallCurling -= HandleOnBallCurling;
		SceneFadeInOut.onFadeClearEnd -= HandleonFadeClearEnd;

		if(OnRestartMode != null)
		{
			OnRestartMode.Invoke();
		}
	}

	public override void Quit()
	{
		if(OnQuitCup != null)
		{
			OnQuitCup.Invoke();
		}
	}

	/// <summary>
	/// Clears scores and per-play multipliers before each match and randomly picks who plays first.
	/// </summary>
	public void PrepareForNextMatch()
	{
		Debug.Log("Preparing Next Match on Cup");

		ScoreTeamA = 0;
		ScoreTeamB = 0;
		KicksToGo = 3;
		
		Multiplier_GoalSequence[0] = 0;
		Multiplier_GoalSequence[1] = 0;
		
		Multiplier_Curve[0] = 1;
		Multiplier_Curve[1] = 1;
		
		Bonus_GoalSpot[0] = 0;
		Bonus_GoalSpot[1] = 0;
		
		HasScored = false;
		
		curveAux = 0;
		multiplier = 1;

		EndOfMatch = false;
		IsPlayerInversed = false;
		
		KickPointsManager.Instance.SetKickPoint(false);

		//Raffle who starts the match
		int random = Random.Range(0,10);
		// Random.Range with ints excludes the maximum, so the value is 0 to 9; only 6 to 9 pass,
		// giving TeamB the first play four times in ten, and IsPlayerInversed records that order.
		if(random>5)
		{
			IsPlayerInversed = true;
			CurrentTurn = Teams.TeamB;
		}
		else
		{
			CurrentTurn = Teams.TeamA;
		}
		GameObjectPool.Instance.View_Score.OnStartMatch();
	}

	/// <summary>
	/// The player's opponent is drawn first, which leaves 14 for seven random pairings; DetectRound
	/// then counts 7 + 1 = 8 and names the round of 8.
	/// </summary>
	private void CreateInitialFixtures()
	{
		Debug.Log("Opponents in CUP: " + OpponentsList.Count);

		playerFixture = new Fixture(
			new Opponent(PlayerManager.Instance.LocalPlayer.PlayerName, PlayerManager.Instance.LocalPlayer.Flag, 0f, null),
			raffleOpponent()); 
		
		CurrentOpponent = playerFixture.Away;
		
		int numFixtures = OpponentsList.Count / 2;
		
		for(int i = 0; i< numFixtures; i++)
		{
			Fixture fixture =new Fixture(raffleOpponent(), raffleOpponent());
			FixturesList.Add(fixture);
		}
		DetectRound();
	}
	
	/// <summary>
	/// Index 0 of the carried-forward sides faces the player, and the rest are paired in order:
	/// seven sides give (1,2), (3,4), (5,6). After a semifinal, the list the player does not draw
	/// from forms the single other fixture: the final if the player is out, the third-place match
	/// if not. Both lists are then cleared because the fixtures now hold the sides.
	/// </summary>
	private void CreateNextFixtures()
	{
		if(IsPlayerEliminated)
		{
			playerFixture = new Fixture(
				new Opponent(PlayerManager.Instance.LocalPlayer.PlayerName, PlayerManager.Instance.LocalPlayer.Flag, 0f, null),
				ConsolationOpponents[0]);
		}
		else
		{
			playerFixture = new Fixture(
				new Opponent(PlayerManager.Instance.LocalPlayer.PlayerName, PlayerManager.Instance.LocalPlayer.Flag, 0f, null),
				OpponentsList[0]);
		}
		
		CurrentOpponent = playerFixture.Away;
		
		if(CurrentRound != CupRound.SemiFinal)
		{
			int numFixtures = OpponentsList.Count / 2;
			Debug.Log("Num Fixtures: " + numFixtures);
			for(int i = 0; i< numFixtures; i++)
			{
				FixturesList.Add(new Fixture(OpponentsList[i*2+1], OpponentsList[i*2+2]));
			}
		}
		else
		{
			if(IsPlayerEliminated)
			{
				int oppListSize = OpponentsList.Count / 2;
				Debug.Log("Num Fixtures: "+ oppListSize);
				FixturesList.Add(new Fixture(OpponentsList[1], OpponentsList[0]));
			}
			else
			{
				FixturesList.Add(new Fixture(ConsolationOpponents[0], ConsolationOpponents[1]));
			}
		}
		OpponentsList.Clear();
		ConsolationOpponents.Clear();
		DetectRound();
	}
	
	//Crea Final
	private void CreateFinalFixture()
	{
	}
	
	/// <summary>
	/// Counts the fixtures still to play. The player's match is added unless the round just played
	/// was a semifinal or final, or the player is out. The counts 8, 4, 2 and 1 map to a round, and
	/// any other count leaves CurrentRound unchanged. OnNextRound receives the live fixture list.
	/// </summary>
	private void DetectRound()
	{
		int numFix = 0;
		if(!IsPlayerEliminated)
		{
			if(CurrentRound != CupRound.SemiFinal && CurrentRound != CupRound.Final)
			{
				numFix = FixturesList.Count + 1; //+1 = PLAYER FIXTURE ADDS TO ALL ROUNDS EXCEPT SEMIFINAL
			}
			else
			{
				numFix = FixturesList.Count; //+ NO ADDITION
			}
		}
		else
		{
			numFix = FixturesList.Count; //+ NO ADDITION
		}

		if(numFix == 8)
		{
			CurrentRound = CupRound.RoundOf8;
		}
		else if (numFix == 4)
		{
			CurrentRound = CupRound.QuarterFinal;
		}
		else if (numFix == 2)
		{
			CurrentRound = CupRound.SemiFinal;
		}
		else if(numFix == 1)
		{
			CurrentRound = CupRound.Final;
		}
		if(OnNextRound != null)
		{
			OnNextRound.Invoke(CurrentRound, playerFixture, FixturesList, IsPlayerEliminated);
		}
	}	
	
	
	/// <summary>
	/// Removes a random opponent from the pool and returns it, or logs an error and returns null
	/// when the pool is empty.
	/// </summary>
	private Opponent raffleOpponent()
	{
		if(OpponentsList.Count > 0)
		{
			int index = Random.Range(0,OpponentsList.Count);
			Opponent opp = OpponentsList[index];
			OpponentsList.RemoveAt(index);
			return opp;
		}
		else
		{
			Debug.LogError("No Opponent found!");
			return null;
		}
	}
	
	/// <summary>
	/// Counts like DetectRound, but the player's match is also added in the semifinal; integer
	/// halving makes this true only below two fixtures. In the final, one third-place fixture gives
	/// 1 / 2 = 0 and the cup ends; in the semifinal, 1 + 1 gives 1 and play continues.
	/// </summary>
	private bool IsEndOfCup()
	{
		int numFix = 0;
		if(!IsPlayerEliminated)
		{
			if(CurrentRound != CupRound.Final)
			{
				numFix = FixturesList.Count + 1; //+1 = PLAYER FIXTURE ADDS TO ALL ROUNDS EXCEPT FINAL
			}
			else
			{
				numFix = FixturesList.Count; //+ NO ADDITION
			}
		}
		else
		{
			numFix = FixturesList.Count; //+ NO ADDITION
		}

		float numFinalFix = numFix / 2;
		if(numFinalFix >= 1)
		{
			return false;
		}
		else
		{
			return true;
		}
	}
	
	/// <summary>
	/// Each other fixture is played: result[0] is carried forward and result[1] is removed from
	/// OpponentManager. In a semifinal, the player's opponent joins the carried-forward sides if
	/// the player lost and the third-place pool if not, and result[1] also goes to that pool.
	/// </summary>
	private void SimulateResults()
	{
		foreach(Fixture fix in FixturesList)
		{
			Opponent[] result = fix.Simulate();
			OpponentsList.Add(result[0]);
			if(CurrentRound == CupRound.SemiFinal)
			{
				if(IsPlayerEliminated)
				{
					OpponentsList.Add(playerFixture.Away);
				}
				else
				{
					ConsolationOpponents.Add(playerFixture.Away);
				}
				ConsolationOpponents.Add(result[1]);
			}
			OpponentManager.Instance.RemoveOpponent(result[1]);
		}
		FixturesList.Clear();
	}
	
	/// <summary>
	/// Returns the field itself, not a copy.
	/// </summary>
	public IList<Fixture> GetFixtures()
	{
		return FixturesList;
	}
	
	public bool Exit()
	{
		return HasCupEnded;
	}

	/// <summary>
	/// The curve factor resets every play, and so does the finishing side's spot bonus. Its
	/// goal-sequence factor drops to 0 only after a play without a goal, so consecutive goals keep
	/// doubling. Returns true and sets EndOfMatch for the fade handler when the match is over;
	/// otherwise the next turn's game state is entered.
	/// </summary>
	public override bool OnPlayEnd ()
	{
		Multiplier_Curve[0] = 1;
		Multiplier_Curve[1] = 1;
		multiplier = 1;
		curveAux = 0;
		if(CurrentTurn == Teams.TeamA)
		{    
			Bonus_GoalSpot[0] = 0;
			if(!HasScored)
			{
				Multiplier_GoalSequence[0] = 0;
			}
		}
		else if(CurrentTurn == Teams.TeamB)
		{
			Bonus_GoalSpot[1] = 0;
			if(!HasScored)
			{
				Multiplier_GoalSequence[1] = 0;
			}
		}
		
		HasScored = false;
		if(SwitchTurn())
		{
			SetGameToState();
			return false;
		}
		else
		{
			EndOfMatch = true;
			return true;
		}
	}

	/// <summary>
	/// Adds curve × sequence × spot bonus to the side on turn. The sequence factor goes from 0 to 1
	/// on a first goal and doubles on each consecutive one, so a curve of 2, a second straight goal
	/// (2) and a bonus of 3 add 12.
	/// </summary>
	public override void ScoreGoal (int bonus)
	{
		Debug.Log("GOL");

		HasScored = true;
		
		if(CurrentTurn == Teams.TeamA)
		{
			if(Multiplier_GoalSequence[0] == 0) 
			{
				Multiplier_GoalSequence[0] = 1;
			}
			else
			{
				Multiplier_GoalSequence[0] *= 2;
			}
			Bonus_GoalSpot[0] = bonus;
			
			ScoreTeamA += (Multiplier_Curve[0] * Multiplier_GoalSequence[0] * Bonus_GoalSpot[0]);
			Debug.Log(string.Format("Score Team A (Curve {0} x Sequence {1}) x Bonus {2} = {3}", Multiplier_Curve[0],Multiplier_GoalSequence[0],Bonus_GoalSpot[0],ScoreTeamA));
		}
		else if(CurrentTurn == Teams.TeamB)
		{
			
			if(Multiplier_GoalSequence[1] == 0) 
			{
				Multiplier_GoalSequence[1] = 1;
			}
			else
			{
				Multiplier_GoalSequence[1] *= 2;
			}
			Bonus_GoalSpot[1] = bonus;
			
			ScoreTeamB += (Multiplier_Curve[1] * Multiplier_GoalSequence[1] * Bonus_GoalSpot[1]);
		}
	}

	public override int[] GetCurrentGoals()
	{
		int[] res = new int[]{ScoreTeamA,ScoreTeamB};
		return res;
	}

	public override Teams GetCurrentTurn ()
	{
		return CurrentTurn;
	}
	
	/// <summary>
	/// The match ends only when no exchanges remain and the scores differ; a level score refills
	/// three exchanges and sets IsDraw, so extra rounds can repeat.
	/// </summary>
	private bool IsEndOfMatch()
	{
		if(KicksToGo <= 0)
		{
			if(ScoreTeamA == ScoreTeamB)
			{
				KicksToGo = 3;
				IsDraw = true;
				return false;
			}
			else
			{
				return true;
			}
		}
		else
		{
			return false;
		}
	}
	
	/// <summary>
	/// Records the finished kick or jump and flips the turn. KicksToGo drops after the side that
	/// plays second in this match (TeamB normally, TeamA when IsPlayerInversed), so one count
	/// covers a full exchange. Returns false once the match has ended.
	/// </summary>
	private bool SwitchTurn()
	{	
		if(CurrentTurn == Teams.TeamA)
		{
			MovesRecorder.Instance.RegisterKick(CurrentKick);
			if(IsPlayerInversed)
			{
				KickPointsManager.Instance.SetKickPoint(false);
				if(KicksToGo > 0)
				{
					KicksToGo--;
				}
			}
			else
			{
				KickPointsManager.Instance.SetKickPoint(true);
			}
			CurrentTurn = Teams.TeamB;
			if(IsEndOfMatch())
			{
				return false;
			}
			else
			{
				return true;
			}
		}
		else if(CurrentTurn == Teams.TeamB)
		{
			MovesRecorder.Instance.RegisterJump(CurrentJump);
			if(IsPlayerInversed)
			{
				KickPointsManager.Instance.SetKickPoint(true);
			}
			else
			{
				KickPointsManager.Instance.SetKickPoint(false);
				if(KicksToGo > 0)
				{
					KicksToGo--;
				}
			}
			CurrentTurn = Teams.TeamA;
			if(IsEndOfMatch())
			{
				return false;
			}
			else
			{
				return true;
			}
		}
		return true;
	}
	
	/// <summary>
	/// TeamA's turn enters the aiming state and TeamB's the goalkeeper state.
	/// </summary>
	private void SetGameToState()
	{
		switch(CurrentTurn)
		{
		case Teams.TeamA:
			GameObjectPool.Instance.EntityGameManager.GetFSM().ChangeState(AimState.Instance);
			break;
		case Teams.TeamB:
			GameObjectPool.Instance.EntityGameManager.GetFSM().ChangeState(GKState.Instance);
			break;
		}
	}
}
