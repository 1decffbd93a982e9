public enum StringsKeys
{
	/// <summary>
	/// Members without an explicit value count up from 0. This block runs 0 to 97, so any insertion
	/// here shifts every country value.
	/// </summary>
	MainMenu_PlayButton,
	MainMenu_CreditsButton,
	MainMenu_MoreGamesButton,
	MainMenu_ProfileButton,
	MainMenu_LeaderBoardsButton,
	MainMenu_NoAdsButton,
	
	ModeSelec_ModeSelectionLabel,
	ModeSelec_OnlineCupButton,
	ModeSelec_RankedMatchButton,
	ModeSelec_QuickMatchButton,
	ModeSelec_OnlineModesButton,
	
	Profile_ProfileStatsLabel,
	Profile_OnlineCupsLabel,
	Profile_RankedMatchLabel,
	Profile_TotalScoreRankingLabel,
	Profile_PositionInRankingLabel,
	
	Ranking_WorldRankingLabel,
	Ranking_OnlineCupButton,
	Ranking_RankedMatchButton,
	
	Cup_OnlineCupLabel,
	
	Pause_PauseLabel,
	Pause_ResumeButton,
	Pause_QuitButton,
	
	EndOfMatch_EndOfMatchLabel,
	EndOfMatch_PointsEarnedLabel,
	EndOfMatch_RETRY,
	EndOfMatch_TotalPointsLabel,
	EndOfMatch_GoToCupBracket,
	
	ServerMsg_Connecting,
	ServerMsg_Login,
	
	OnlineModes_Desc,
	QuickMatch_Desc,
	
	Button_Menu,
	
	ServerMsg_Error,
	ServerMsg_Error_Title,
	
	Store_AccessDenied,
	Store_AccessDenied_Title,
	Store_PurchaseCompleted,
	Store_PurchaseCompleted_Title,
	Store_PurchaseFailed,
	Store_PurchaseFailed_Title,
	Store_PurchaseCanceled,
	Store_PurchaseCanceled_Title,
	
	Popup_AreYouSure_Title,
	Popup_AreYouSure,
	Popup_LoginWithFacebook_Title,
	Popup_LoginWithFacebook,
	
	CupResult_Champion_Title,
	CupResult_Champion,
	CupResult_SecondPlace_Title,
	CupResult_SecondPlace,
	CupResult_ThirdPlace_Title,
	CupResult_ThirdPlace,
	CupResult_Lose_Title,
	CupResult_Lose,
	
	Twitter_PostMessage_EndMatch,
	Facebook_PostMessage_EndMatch,
	Twitter_Shared_Title,
	Twitter_Shared,
	General_Win,
	General_Lost,
	General_YOUWIN,
	
	General_YOULOSE,
	
	ConfirmCountryContent_Title,
	ConfirmCountryContent,
	CountrySelection_Title,
	CountrySelection_Text,
	
	Text_GoldMedal,
	Text_SilverMedal,
	Text_BronzeMedal,
	Text_Yes,
	Text_No,
	Text_Cancel,
	Text_Select,
	
	Credits_Credits,
	Credits_Producers,
	Credits_Art,
	Credits_Music,
	Credits_Programming,
	Credits_QA,
	Tutorial_TouchTheBall,
	Tutorial_TouchTheGoal,
	Tutorial_TouchTheScreen,
	
	GameCenter_SignIn,
	GameCenter_SignIn_Title,
	General_Player,
	
	Rating_Title,
	Rating_Message,
	Rating_Btn_Yes,
	Rating_Btn_No,
	Rating_Btn_Later,
	Rating_Title_Android,
	Rating_Btn_Later_Android,
	
	Popup_QuitGame_Title,
	Popup_QuitGame,
	
	Login_EnterYourName,
	Login_EnterYourName_Info,
	Login_InvalidName,
	
	/// <summary>
	/// Countries run from 98 (Argentina) to 154 (China). The warning applies to member names, so a
	/// renamed country no longer matches its code.
	/// </summary>
	Argentina, 		//****************************************
	Australia,		//**********CAUTION: KEYS MUST MATCH******
	Austria,		//**********WITH COUNTRY CODES************
	Belgium,		//****************************************
	Brazil,
	Bulgaria,
	Cameroon,
	Canada,
	Cyprus,
	CzechRepublic,
	Denmark,
	Estonia,
	Finland,
	France,
	Germany,
	Ghana,
	Greece,
	HongKong,
	Hungary,
	Iceland,
	India,
	Ireland,
	Israel,
	Italy,
	Cotedivoire,
	Japan,
	Kenya,
	Latvia,
	Lithuania,
	Luxembourg,
	Malta,
	Mexico,
	Netherlands,
	NewZealand,
	Nicaragua,
	Norway,
	Philippines,
	Poland,
	Portugal,
	Romania,
	Russia,
	Senegal,
	Singapore,
	Slovakia,
	Slovenia,
	SouthAfrica,
	SouthKorea,
	Spain,
	Sweden,
	Switzerland,
	Taiwan,
	Thailand,
	Turkey,
	Ukraine,
	UnitedKingdom,
	UnitedStates,
	China,
	
	/// <summary>
	/// Pinned at 300 so the keys below keep fixed values however the lists above grow. Everything
	/// above must stay under 300, since C# silently accepts two members sharing a value.
	/// </summary>
	Period_Now = 300,
	Period_Daily,
	Period_Weekly,
	Period_Monthly,
	Period_AllTime,
	
	/// <summary>
	/// These count on from 300 (Button_Cancel is 305). They are distinct from similar lower keys
	/// such as Text_Cancel (72).
	/// </summary>
	Button_Cancel,
	Text_Position,
	Text_Player,
	Text_Flag,
	Text_OS,
	Text_Gold,
	Text_Silver,
	Text_Bronze,
	Text_Score,
	
	Text_SelectedFlag,
	Button_Ok,
	
	Button_Back,
	
	Mode_Cup,
	Mode_Ranked,
	Mode_Skilled,
	
	Button_Play,
	Text_SearchCupOpponents,
	Text_SearchRankedOpponent,
	
	//End Of Match
	Button_PlayAgain,
	Text_Congratulations,
	Text_DontGiveUp,
	
	//Level Up
	Title_LevelUp,
	Text_LevelUp,
	
	//Tutorial
	Tut_Title_Defense,			//"Block the ball!"
	Tut_GoalkeeeperJump,		//"Goalkeeper is to jump to the side of the ball";
	Tut_Title_Direction,		//"Direction!"
	Tut_ChooseDirection,		//"Choose a direction of the kick to <b>stop</b> the ball";
	Tut_Title_Force,			//"Force!"
	Tut_ChoseForce,				//"Choose a force of the kick and the shot should go <b>between marked areas</b>";
	Tut_Title_Point,			//"Your Points!"
	Tut_PointBall,				//"When you <b>tap the ball</b> after beginning the shot,";
	Tut_GoesUp,					//"the ball <b>goes towards your finger</b>";
	Tut_Bend,					//"and <b>turns</b> to the last touched direction";
	Tut_AmazingKicks,			//"Make <b>amazing kicks</b>";
	Tut_CurveEffect,			//"You gain <b>Points</b>";
	Tut_GoalsRow,				//"by <b>Curve Effect</b> or <b>Goal Rows</b>.";
	Tut_GoalAreas,				//"<b>9 Goal Areas:</b> Score more";
	Tut_Bullseye,				//"if the ball goes to the <b>'Bullseye'</b>!";
	Tut_Title_Multiplier,		//"x2 Point Multiplier!"
	
	Credits_Translations,

	/// <summary>
	/// Buy_Credits is 345 and Buy_Credits_Failed_Title is 350. Adding keys after them changes no
	/// existing value.
	/// </summary>
	Buy_Credits,
	Buy_Credits_Title,
	Buy_Credits_Congrats,
	Buy_Credits_Congrats_Title,
	Buy_Credits_Failed,
	Buy_Credits_Failed_Title,
}
