/*
 * Runs the kick phase as one shared state instance: entering shows and restarts the power bar,
 * switches to the kick camera, assigns the keeper jump and sets the ball's kick radius, which
 * OnExit restores. A mouse-down raycasts from the kick camera; hitting a "Ball"-tagged object
 * stops the bar, stores the hit point on the current or a new kick, triggers the keeper jump,
 * sound and camera move, then requests PreKickState.
 */
using UnityEngine;
using RalviDex.FiniteStateMachine;
using RalviDex.Messaging;
using RalviDex.Utils;

public sealed class KickState : GameState<GameManager> {
	private Camera Camera_Kick = null;
	/// <summary>
	/// Set on the first mouse-down so later clicks are ignored; cleared when the ray misses or hits
	/// a non-ball object, so the player can click again.
	/// </summary>
	private bool touchedScreen;

	private static readonly KickState _instance = new KickState();

	private KickState(){}

	public static KickState Instance {
		get {
			return _instance;
		}
	}

	public override void OnEnter(GameManager entity) { 
		// Cleared on every entry because the single shared instance keeps field values between
		// visits.
		touchedScreen = false;
		Camera_Kick = GameObjectPool.Instance.KickCamera;
		
		GameObjectPool.Instance.PrgBar_Power.gameObject.SetActive (true);

		GameObjectPool.Instance.PrgBar_Power.Reset ();
		
		GameObjectPool.Instance.PrgBar_Power.Begin ();
		
		Camera_Kick.gameObject.EnableGO(true);
		GameObjectPool.Instance.CameraGK.gameObject.EnableGO (false);
		GameObjectPool.Instance.AimCamera.gameObject.EnableGO (false);
		GameObjectPool.Instance.CameraWatchKick.gameObject.EnableGO (false);
		MatchManager.Instance.CurrentGameMode.AssignJump();
		GameObjectPool.Instance.SoccerBall.SetKickRadius ();
	}

	public override void OnExit(GameManager entity) {
		GameObjectPool.Instance.SoccerBall.SetNormalRadius ();
	}

	public override void OnExecute(GameManager entity, float timeElapsed) {
		
	}
	
	public override void OnFixedUpdate(GameManager entity) {

	}

	public override bool OnMessage (GameManager entity, Telegram msg) {
		bool messageHandled = false;
		Messages message = msg.Message.ConvertStringToEnum<Messages>();
		switch(message) {
		
		case Messages.MouseButtonDown:
			if(touchedScreen== false){
				touchedScreen = true;
				var mousePos = Input.mousePosition;
				Ray ray = Camera_Kick.ScreenPointToRay(mousePos);
				RaycastHit hit;
				if(Physics.Raycast(ray, out hit)) {
					GameObject hitGameObject = hit.transform.gameObject;
					if(hitGameObject.tag == "Ball"){
						GameObjectPool.Instance.PrgBar_Power.Stop();
						Kick kick = null;
						// An existing kick is reused, so only its HitOnBall changes.
						if(MatchManager.Instance.CurrentGameMode.CurrentKick != null){
							kick = MatchManager.Instance.CurrentGameMode.CurrentKick;
						}
						else kick = new Kick();
						kick.HitOnBall = hit.point;
						MatchManager.Instance.CurrentGameMode.CurrentKick = kick;
						GameObjectPool.Instance.EntityGoalKeeper.CalculateJump(MatchManager.Instance.CurrentGameMode.CurrentJump);
						SoundManager.Instance.PlaySoundFX(SoundClips.sfx_ClickOnBall.ToString());
						GameObjectPool.Instance.KickCameraScript.InterpolateTo(GameObjectPool.Instance.CameraWatchKick.gameObject, 0.5f, true);
						entity.GetFSM().ChangeState(PreKickState.Instance, 0.5f);
					}
					else{
						touchedScreen = false;
					}
				}
				else{
					touchedScreen = false;
				}
			}
			// The message counts as handled even when the click is ignored or misses.
			messageHandled= true;
			break;
			
		case Messages.QuitGame:
			GameObjectPool.Instance.EntityGameManager.Pause ();
			messageHandled = true;
			break;
		}
		return messageHandled;
	}

}
