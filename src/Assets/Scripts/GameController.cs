/*
 * Waits for the frame rate to settle, then starts the game and moves the player between the
 * location pick and location play views, runs the end-of-turn sequence and reacts to game
 * notifications. Most transitions are coroutines that close the header's transition blinds, switch
 * views, unload unused assets and reopen the blinds. The shared fields currentVC,
 * endTurnProcessing and midnightOccurred carry state between the public entry points, the
 * coroutines and HandleNotification. ListenForEvents runs once the start sequence begins, so
 * notifications and video callbacks only arrive after loading has finished. Textures are freed and
 * reloaded around video playback and application pause.
 */
using System;
using UnityEngine;

public class GameController : MonoBehaviour {

	public static string kTag = "GameController";
	/// <summary>
	/// Used twice: as the largest frame time Update accepts as steady, and as the polling interval
	/// while the midnight view is visible.
	/// </summary>
	const float kFrameRateLoad = 0.1f; //if the frame rate is less than 10fps, there's an issue.

	public HeaderViewController header;
	public static Color kEnabledColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	public static Color kDisableColor = new Color(0.5f, 0.5f, 0.5f, 1.0f);

	/// <summary>
	/// Decides which textures reload after a video, whether ending a turn sends the player back to
	/// pick, and what GetActiveViewController returns. Before any assignment it holds Pick, the
	/// enum's first member.
	/// </summary>
	protected ActiveView currentVC;
	public LocationPickViewController locationPick;
	public LocationPlayViewController locationPlay;
	public MidnightViewController midnightController;


	public enum ActiveView {
		Pick,
		Play,
		Entrance,
		AncientOneBattle
	}

	/// <summary>
	/// Removes the two video handlers that ListenForEvents added, so the singleton video view does
	/// not call back into a destroyed controller.
	/// </summary>
	void OnDestroy() {
		VideoCanvasView.Instance.VideoWillStart -= VideoWillStartFreeMemory;
		VideoCanvasView.Instance.VideoWillReturn -= VideoWillReturnLoadTextures;
	}

	/// <summary>
	/// While a movie plays, VideoWillStart and VideoWillReturn already call these same handlers, so
	/// skipping them here avoids a second unload or reload.
	/// </summary>
	protected void OnApplicationPause(bool isPaused) {
		
		//if we're playing the video, these do not run.
		if (!VideoCanvasView.Instance.PlayingMovie) {
			if (isPaused) {
				VideoWillStartFreeMemory();
			} else {
				VideoWillReturnLoadTextures();
			}
		} 
	}

	void Update() {
		//if we havent loaded yet, we're gonna check the framerate so it doesnt look like a
		//loooonnng load.
		if (!isLoaded) {
			// Loading counts as finished after more than 60 frames in a row that each take under
			// 0.1 seconds. For example, the 61st steady frame raises the count to 61, sets
			// isLoaded and starts the game sequence once. A single slow frame resets the count to
			// 0.
			if (Time.deltaTime < kFrameRateLoad) {
				numFramesConsistent++;
				if (numFramesConsistent > 60) {
					isLoaded = true;
					StartCoroutine(CoroutineStartGameSequence());
				}
			} else {
				numFramesConsistent = 0;
			}
		} else {
			return;
		} 
	}

	#region public methods
	/// <summary>
	/// Switches views at once with no blinds transition. LoadModel is called only after the play
	/// view has been activated.
	/// </summary>
	public void GoToLocationPlay() {
		locationPick.SetActive(false);
		locationPlay.SetActive(true);
		locationPlay.LoadModel();
		currentVC = ActiveView.Play;
	}

	/// <summary>
	/// Only records the state. Ending a turn then skips the return to pick, and after a video
	/// neither location view reloads its textures.
	/// </summary>
	public void GoToAOBattle() {
		currentVC = ActiveView.AncientOneBattle;
	}


	/// <summary>
	/// When the pick view has new locations to show, the success sequence returns the player to it.
	/// Otherwise the turn simply ends.
	/// </summary>
	public void StartLocationSuccessCompleted() {
		if (locationPick.NewLocationsToDisplay) {
			//set the blinds down.
			StartCoroutine(CoroutineLocationSuccessSequence());
		} else {
			StartCoroutine(CoroutineEndTurn());
		}
	}

	/// <summary>
	/// Disables only the header. Its input comes back through SetAllInputAllowed or at the end of
	/// CoroutineEndTurn.
	/// </summary>
	public void ModalDialogShowing() {
		header.SetInputEnabled(false);
	}

	/// <summary>
	/// Set here and in CoroutineEndTurn, and cleared near the end of CoroutineEndTurn. It is
	/// cleared before that coroutine may chain another end turn, so the chained call is not
	/// blocked.
	/// </summary>
	private bool endTurnProcessing = false;
	public void StartAdvanceClockSequence() {
		//if the user selects advance clock multiple times quickly there would be
		//some weird behavior, so I'm doing a simple check here to see if we're
		//already doing it or not. you can tell by the proc of notifications
		//that you've been charged two turns...

		if (endTurnProcessing == true) {
			return;
		}
		endTurnProcessing = true;

		StartCoroutine(CoroutineEndTurn());
	}

	public void StartGoToLocationPlaySequence() {
		StartCoroutine(CoroutineLocationPlaySequence());
	}

	public void StartGoToLocationPickSequence() {
		StartCoroutine(CoroutineLocationPickSequence());
	}

	public void GoToLocationPick() {
		locationPlay.SetActive(false);
		locationPick.SetActive(true);
		locationPick.LoadModel();
		currentVC = ActiveView.Pick;
	}

	public void SetAllInputAllowed(bool isAllowed) {
		header.SetInputEnabled(isAllowed);
		locationPick.SetInputEnabled(isAllowed);
		locationPlay.SetInputEnabled(isAllowed);
		NameplateView.Instance.InputAllowed = isAllowed;
	}

	/// <summary>
	/// Play is also returned for AncientOneBattle and Entrance.
	/// </summary>
	public object GetActiveViewController() {
		switch(currentVC) {
		case ActiveView.Pick:
			return locationPick;
		case ActiveView.Play:
			return locationPlay;
		default:
			return locationPlay;
		}
	}

	#endregion

	#region coroutines
	protected System.Collections.IEnumerator CoroutineEndTurn() {

		endTurnProcessing = true;
		header.SetInputEnabled(false);
		locationPick.SetInputEnabled(false);

		DialogViewController dVC = DialogViewController.Instance;

		// Waits for any open dialog to close before the blinds come down.
		while(dVC.DialogShowing()) {
			yield return null;
		}


		// AnimateBlindsStandardSpeed returns a duration, and waiting for it means the next
		// investigator is chosen behind fully closed blinds.
		yield return new WaitForSeconds(header.transitionBlinds.AnimateBlindsStandardSpeed(1.0f));

		GameModel.Instance.NextInvestigator();
		dVC.dialogNewInvestigator.LoadModel(GameModel.Instance.ActiveInvestigator);
		dVC.ShowDialog(DialogViewController.Instance.dialogNewInvestigator);

		while(dVC.DialogShowing()) {
			yield return null;
		}

		// Holds the blinds at the closed value 1.0 while the models reload, after the
		// new-investigator dialog has closed.
		header.transitionBlinds.SetBlindsPercent(1.0f, false, 0.0f, 0.0f);

		header.ReloadModel();
		locationPick.LoadModel();

		//if we're not in the first view, put them back.
		if (currentVC != ActiveView.Pick && currentVC != ActiveView.AncientOneBattle) {
			GameModel.Instance.CurrentLocationFail();
			yield return StartCoroutine(CoroutineLocationPickSequence());
			yield return new WaitForSeconds(0.5f);
		}

		header.transitionBlinds.AnimateBlindsStandardSpeed(0.0f);

		//do that. and delay of 1.
		GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.ClockAdvance), this);
		yield return new WaitForSeconds(1.0f);

		if (midnightOccurred) {
			//show midnight. Note: ancient one doesn't have a picture.
			if (!GameModel.Instance.GetIsAncientOneActive()) {
				Camera.mainCamera.transform.position = midnightController.transform.position;
				locationPick.SetActive(false);
				NameplateView.Instance.HideNameplate(false);
				midnightController.StartSequence();
				// Polls every 0.1 seconds until the midnight sequence finishes. Then the pick
				// view, nameplate and camera are restored.
				while(midnightController.IsVisible) {
					yield return new WaitForSeconds(kFrameRateLoad);
				}
				midnightController.Cleanup();
				locationPick.SetActive(true);
				NameplateView.Instance.ShowNameplate(true);
				Camera.mainCamera.transform.position = locationPick.transform.position;
			}
			midnightOccurred = false;
			yield return new WaitForSeconds(0.75f);
		}


		GameModel.Instance.LocationLeave();
		NameplateView.Instance.InputAllowed = true;
		locationPick.SetInputEnabled(true);
		header.SetInputEnabled(true);
		endTurnProcessing = false;

		GameModel.Instance.FireAbilityInventoryAvailabilityNotifications();
		// If the new active investigator cannot play, the blinds close and another end turn
		// starts. This repeats until a playable investigator is reached.
		if (GameModel.Instance.ActiveInvestigator.Status != Investigator.InvestigatorState.Playable) {
			yield return new WaitForSeconds(header.transitionBlinds.AnimateBlindsStandardSpeed(1.0f));
			StartAdvanceClockSequence();
		} else {
			header.transitionBlinds.AnimateBlindsStandardSpeed(0.0f);
		}
	}

	bool isLoaded = false;
	int numFramesConsistent = 0;
	/// <summary>
	/// Events are hooked up first so that notifications sent while a new game starts and the models
	/// load are received. The header, dialogs and pick view load while the blinds are still closed.
	/// </summary>
	protected System.Collections.IEnumerator CoroutineStartGameSequence() {

		ListenForEvents();
		TaskView.CreateLocationTaskIcons();

		//load the game so that all color changes show.
		if (!GameModel.Instance.GameInitialized) {
			GameModel.Instance.StartNewGame();
		}

		//load the textures we'll need later
		DialogViewController.Instance.LoadTextures();

		header.SetActive(true);
		header.ReloadModel();
		GoToLocationPick();
		
		yield return Resources.UnloadUnusedAssets();
		yield return new WaitForSeconds(0.5f);
		yield return new WaitForSeconds(header.transitionBlinds.AnimateBlindsStandardSpeed(0.0f));
		// Dialogs are unpaused before the new-game dialog is shown and before input is enabled.
		DialogViewController.Instance.Paused = false;
		if (GameModel.Instance.GameIsNew) {
			DialogViewController.Instance.ShowDialog(DialogViewController.Instance.dialogNewGame);
		}

		SetAllInputAllowed(true);
		yield return null;
	}

	/// <summary>
	/// Header input is disabled, and the blinds are neither reopened nor input re-enabled here.
	/// </summary>
	protected System.Collections.IEnumerator CoroutineLocationPlaySequence() {
		header.SetInputEnabled(false);
		yield return new WaitForSeconds(header.transitionBlinds.AnimateBlindsStandardSpeed(1.0f));
		GoToLocationPlay();
		GC.Collect();
		yield return Resources.UnloadUnusedAssets();
		yield return new WaitForSeconds(0.5f);
	}

	protected System.Collections.IEnumerator CoroutineLocationPickSequence() {
		yield return new WaitForSeconds(header.transitionBlinds.AnimateBlindsStandardSpeed(1.0f));
		GoToLocationPick();
		yield return Resources.UnloadUnusedAssets();
		GC.Collect();
		yield return new WaitForSeconds(0.5f);
		// Reopens the blinds without waiting, so the caller's next step runs while they animate.
		header.transitionBlinds.AnimateBlindsStandardSpeed(0.0f);
	}

	bool midnightOccurred = false;
	/// <summary>
	/// When the investigator cannot play, the end turn starts alongside this coroutine. Lines up to
	/// the first yield run right away, so currentVC is already Pick when CoroutineEndTurn checks it
	/// after its first waits, and the location is not marked as failed.
	/// </summary>
	protected System.Collections.IEnumerator CoroutineLocationSuccessSequence() {

		if (GameModel.Instance.ActiveInvestigator.Status != Investigator.InvestigatorState.Playable) {
			StartAdvanceClockSequence();
		}

		locationPlay.SetActive(false);
		locationPick.SetActive(true);
		// Pick input stays off until LocationSucceeded runs once the blinds have opened.
		locationPick.SetInputEnabled(false);
		currentVC = ActiveView.Pick;
		
		yield return Resources.UnloadUnusedAssets();
		yield return new WaitForSeconds(0.5f);
		yield return new WaitForSeconds(header.transitionBlinds.AnimateBlindsStandardSpeed(0.0f));
		locationPick.LocationSucceeded();
	}

	#endregion

	#region notifications

	/// <summary>
	/// Every notification is first passed to the header and both location views, then the listed
	/// types get extra handling.
	/// </summary>
	protected void HandleNotification(GameNotification toHandle) {
		header.HandleEvent(toHandle);
		locationPick.HandleEvent(toHandle);
		locationPlay.HandleEvent(toHandle);

		switch (toHandle.ID) {
		case GameNotification.GameNotificationType.InvestigatorDead:
			Investigator i = toHandle.Source as Investigator;
			DialogViewController.Instance.dialogInvestigatorDead.LoadModel(i);
			DialogViewController.Instance.ShowDialog(DialogViewController.Instance.dialogInvestigatorDead);
				// Ending the turn only when the dead investigator is the active one.
				// endTurnProcessing drops a call made while an end turn is already running.
				if (i == GameModel.Instance.ActiveInvestigator) {
					StartAdvanceClockSequence();
				}
				break;
			case GameNotification.GameNotificationType.Midnight:
				midnightOccurred = true;
				break;
			case GameNotification.GameNotificationType.AOBattleTurnFinished:
				StartAdvanceClockSequence();
				break;
			case GameNotification.GameNotificationType.GameOver_ElderSignVictory:
				DialogViewController.Instance.ShowDialog(DialogViewController.Instance.dialogVictory);
				break;
			case GameNotification.GameNotificationType.GameOver_Resign:
				// All listeners are removed before the Results scene loads, so this controller
				// receives no further notifications.
				GameNotificationProcessor.Instance.RemoveAllEventListeners();
				Application.LoadLevel("Results");

				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Registered only for GameOver_AllDead. Unlike resigning, it loads Results without removing
	/// listeners.
	/// </summary>
	protected void GoToResults(GameNotification toHandle) {
		Application.LoadLevel("Results");
	}
	#endregion

	/// <summary>
	/// Frees the textures of every view, including the inactive one.
	/// </summary>
	protected void VideoWillStartFreeMemory() {
		header.UnloadTextures();
		locationPick.UnloadTextures();
		locationPlay.UnloadTextures();
		DialogViewController.Instance.UnloadTextures();
	}

	/// <summary>
	/// Reloads only what the current view needs. Midnight textures load only in pick and only while
	/// it is midnight. AncientOneBattle reloads just the dialogs and the header.
	/// </summary>
	protected void VideoWillReturnLoadTextures() {
		DialogViewController.Instance.LoadTextures();
		header.LoadTextures();
		if (currentVC == ActiveView.Pick) {
			locationPick.LoadTextures();
			if (GameModel.Instance.IsMidnight) {
				midnightController.LoadTextures();
			}
		} else if (currentVC == ActiveView.Play) {
			locationPlay.LoadTextures();
		}

	}

	/// <summary>
	/// Registers HandleNotification for every listed type except GameOver_AllDead, which goes to
	/// GoToResults. It also subscribes the video handlers that OnDestroy removes.
	/// </summary>
	public void ListenForEvents() {
		GameNotificationProcessor eventProcessor = GameNotificationProcessor.Instance;
		eventProcessor.AddEventListener(GameNotification.GameNotificationType.InvestigatorSanityChanged, HandleNotification);
		eventProcessor.AddEventListener(GameNotification.GameNotificationType.InvestigatorStaminaChanged, HandleNotification);
		eventProcessor.AddEventListener(GameNotification.GameNotificationType.TrophyCurrent, HandleNotification);
		eventProcessor.AddEventListener(GameNotification.GameNotificationType.TrophyAll, HandleNotification);
		eventProcessor.AddEventListener(GameNotification.GameNotificationType.NewInvestigator, HandleNotification);
		eventProcessor.AddEventListener(GameNotification.GameNotificationType.DoomClockChanged, HandleNotification);
		eventProcessor.AddEventListener(GameNotification.GameNotificationType.AncientOneDoomChanged, HandleNotification);
		eventProcessor.AddEventListener(GameNotification.GameNotificationType.AncientOneElderSignChanged, HandleNotification);
		eventProcessor.AddEventListener(GameNotification.GameNotificationType.DieStateChanged, HandleNotification);
		eventProcessor.AddEventListener(GameNotification.GameNotificationType.Midnight, HandleNotification);
		eventProcessor.AddEventListener(GameNotification.GameNotificationType.InvestigatorDead, HandleNotification);
		eventProcessor.AddEventListener(GameNotification.GameNotificationType.Monster, HandleNotification);
		eventProcessor.AddEventListener(GameNotification.GameNotificationType.InvestigatorAbility_ActiveActivationAvailable, HandleNotification);
		eventProcessor.AddEventListener(GameNotification.GameNotificationType.InvestigatorAbility_PassiveActivation, HandleNotification);
		eventProcessor.AddEventListener(GameNotification.GameNotificationType.InvestigatorAbility_ActiveActivationUnavailable, HandleNotification);
		eventProcessor.AddEventListener(GameNotification.GameNotificationType.InventoryUse_Available, HandleNotification);
		eventProcessor.AddEventListener(GameNotification.GameNotificationType.InventoryUse_Unavailable, HandleNotification);
		eventProcessor.AddEventListener(GameNotification.GameNotificationType.AncientOneAwake, HandleNotification);
		eventProcessor.AddEventListener(GameNotification.GameNotificationType.AOBattleTurnFinished, HandleNotification);
		eventProcessor.AddEventListener(GameNotification.GameNotificationType.InvestigatorAbility_Drifter, HandleNotification);
		eventProcessor.AddEventListener(GameNotification.GameNotificationType.LocationNew, HandleNotification);
		eventProcessor.AddEventListener(GameNotification.GameNotificationType.Ithaqua_Global, HandleNotification);
		eventProcessor.AddEventListener(GameNotification.GameNotificationType.Yig_Global, HandleNotification);
		eventProcessor.AddEventListener(GameNotification.GameNotificationType.Hastur_Global, HandleNotification);
		eventProcessor.AddEventListener(GameNotification.GameNotificationType.Monster2OnLocation, HandleNotification);
		eventProcessor.AddEventListener(GameNotification.GameNotificationType.GameOver_ElderSignVictory, HandleNotification);
		eventProcessor.AddEventListener(GameNotification.GameNotificationType.GameOver_AllDead, GoToResults);
		eventProcessor.AddEventListener(GameNotification.GameNotificationType.GameOver_Resign, HandleNotification);
		//in regards to the dice colors, ancientoneview listens for these first, I don't know why
		//specifically, but sending updated colors was crashing the game on device, so we move the
		//COLOR update down one in the listeners so that all the colors get updated when the model
		//changes.
		eventProcessor.AddEventListener(GameNotification.GameNotificationType.DieGreen, HandleNotification);
		eventProcessor.AddEventListener(GameNotification.GameNotificationType.DieYellow, HandleNotification);
		eventProcessor.AddEventListener(GameNotification.GameNotificationType.DieRed, HandleNotification);

		VideoCanvasView.Instance.VideoWillStart += VideoWillStartFreeMemory;
		VideoCanvasView.Instance.VideoWillReturn += VideoWillReturnLoadTextures;

	}
}
