/*
 * Drives the main menu panel. Start fills three button lists, and LoadView loads the background
 * textures and starts a looping coroutine that drops the logo in, slides the main buttons up from
 * below and then flashes the people background at random intervals. Button handlers either start
 * scene changes through the tagged MenuSystemViewController or swap the main buttons for the
 * options or help column in place. Each tracked button slide sits in buttonAnimations until its
 * stop delegate removes it, and the transitions poll that list to know when one slide phase has
 * finished before starting the next. UnloadView clears the textures and stops the loop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuMainPanelView : MonoBehaviour
{
	// lightning constants
	private const float kLightningFrequencyMin = 6.0f;	//seconds
	private const float kLightningFrequencyMax = 12.0f; //seconds
	/// <summary>
	/// Bounds of the flash count in one burst; the max is passed to Random.Range plus one because
	/// the int overload excludes its upper bound.
	/// </summary>
	private const int kNumLightningFlashesMin = 4;
	private const int kNumLightningFlashesMax = 6;
	
	// reveal the buttons
	private const float showButtonDur = 0.5f;
	private const float showButtonDelay = 0.25f;		// the time in between buttons
	/// <summary>
	/// Vertical step between stacked buttons: button n in a column sits n × yOffset below the
	/// column's top slot.
	/// </summary>
	private const float yOffset = -2f;
	/// <summary>
	/// x that main menu buttons slide to when they make room for the options or help column; each
	/// keeps its own y.
	/// </summary>
	private const float xOffsetHideButtons = -6f;
	/// <summary>
	/// Local x of the darkening sprite while a side column is shown, then its parked x while
	/// hidden, which LoadView resets it to.
	/// </summary>
	private const float xDarkeningShowPos = 7.6f;
	private const float xDarkeningHidePos = 33.5f;
	
	/// <summary>
	/// Started and stopped by name because Unity's StopCoroutine(string) only halts coroutines
	/// started with the string overload.
	/// </summary>
	private const string kCoroutineMain = "CoroutineShowMainMenu";
	/// <summary>
	/// Resource paths handed to ResourceWrapper when the view loads; UnloadTextures removes the
	/// textures from the matching materials again.
	/// </summary>
	private const string kFogResource = "Textures/MainMenuFog";
	private const string kPeopleResource = "Textures/MainMenuPeople";
	
	// scene properties.  these are textures that will be faded in
	public Material matPeopleBG;
	public Material matFogBG;
	public PackedSprite imageGameLogo;
	public UIButton buttonPlay;
	public UIButton buttonOptions;
	public UIButton buttonHelp;
	public UIButton buttonExit;
	public PackedSprite imageDarkening;
	
	// options part of menu
	public UIRadioBtn buttonOptionsView;
	public UIRadioBtn buttonScoresView;
	public UIRadioBtn buttonCreditsView;
	public UIButton buttonBack;
	/// <summary>
	/// Content panels for the options radio buttons; each Selected handler shows one of them and
	/// hides the other two.
	/// </summary>
	public MenuOptionsView  optionsView;
	public MenuScoresView scoresView;
	public MenuCreditsView creditsView;
	
	// help part of menu
	public UIRadioBtn buttonHelpHowToPlay;
	public UIButton buttonHelpGuide;
	public UIButton buttonHelpMainMenu;
	public MenuHowToPlayView howToPlayView;
	
	// constant
	private Color neutralColor = new Color(0.5f,0.5f,0.5f,1);
	/// <summary>
	/// CoroutineShowMainMenu drops the logo between these two points, from y 15 down to 4.5.
	/// </summary>
	private Vector3 logoOffscreen = new Vector3((float)5.5, 15, -0.1f);
	private Vector3 logoOnscreen = new Vector3((float)5.5, 4.5f, -0.1f);
	
	// keeping track of buttons that appear
	private List<EZAnimation> buttonAnimations = new List<EZAnimation>();
	/// <summary>
	/// List order sets the stacking order, top to bottom, and the stagger of the slide delays;
	/// Start fills these lists.
	/// </summary>
	private List<UIButton> mainMenuButtons = new List<UIButton>();
	/// <summary>
	/// Spot below the menu that buttons rise from and sink back to.
	/// </summary>
	private Vector3 buttonHidePos = new Vector3((float)5.5, -11, -0.1f);
	/// <summary>
	/// Top slot of a four-button column; the three-button column starts lower at 1.75 × -2 = -3.5,
	/// so three buttons land at -3.5, -5.5 and -7.5.
	/// </summary>
	private Vector3 buttonStartPos4 = new Vector3((float)5.5, yOffset, -0.1f); 
	private Vector3 buttonStartPos3 = new Vector3((float)5.5, yOffset*1.75f, -0.1f); 
	/// <summary>
	/// Held as AutoSpriteControlBase so radio buttons and plain buttons can share one list.
	/// </summary>
	private List<AutoSpriteControlBase> optionMenuButtons = new List<AutoSpriteControlBase>();
	private List<AutoSpriteControlBase> helpMenuButtons = new List<AutoSpriteControlBase>();
	
	// Use this for initialization
	void Start ()
	{
		// The order added here decides the order in which buttons appear and, walked in reverse,
		// the order in which they leave.
		helpMenuButtons.Add(buttonHelpHowToPlay);
		helpMenuButtons.Add(buttonHelpGuide);
		helpMenuButtons.Add(buttonHelpMainMenu);
		
		optionMenuButtons.Add(buttonOptionsView);
		optionMenuButtons.Add(buttonScoresView);
		optionMenuButtons.Add(buttonCreditsView);
		optionMenuButtons.Add(buttonBack);
		
		mainMenuButtons.Clear();
		mainMenuButtons.Add(buttonPlay);
		mainMenuButtons.Add(buttonOptions);
		mainMenuButtons.Add(buttonHelp);
		mainMenuButtons.Add(buttonExit);		
		
		// Labels are set once, from the localization table.
		Localize();
	}
	
	// BUTTONS
	public void ButtonPlayPressed()
	{
		// Play passes through up to two dialogs: the tutorial prompt until the first help video is
		// marked watched, then the continue-or-new prompt while a game is in progress; with
		// neither, it goes straight to investigator selection.
		if (!GameOptions.Instance.HelpVideo1Watched) {
			StartCoroutine(CoroutineShowTutorialDialog());
		} else {
		
		if (GameModel.Instance.GameStateInProgress()) // show the dialog in here
		{
			StartCoroutine(CoroutineShowContinueDialog());
		}
		else {
			GoToInvestigatorPickScreen();
		}
		
		}
	}
	
	public void ButtonOptionsPressed()
	{
		StartCoroutine(CoroutineGoToOptionsMenu());
	}
	
	public void ButtonHelpPressed()
	{
		AudioManager.Instance.PlaySFx(AudioManager.Instance.mainMenuButtonSelected);
		StartCoroutine(CoroutineGoToHelpMenu());
	}
	
	public void ButtonExitPressed()
	{
		Application.Quit();
	}
	
	// OPTIONS
	
	public void ButtonOptionsSelected()
	{
		// Shows the options panel and hides scores and credits; the credits object is also
		// deactivated along with all its children.
		AudioManager.Instance.PlaySFx(AudioManager.Instance.optionsMenuOptionViewSelected);
		optionsView.Show();
		scoresView.Hide();
		creditsView.Hide();
		creditsView.gameObject.SetActiveRecursively(false);
	}
	
	public void ButtonScoresSelected()
	{
		AudioManager.Instance.PlaySFx(AudioManager.Instance.optionsMenuOptionViewSelected);
		optionsView.Hide();
		scoresView.Show();
		creditsView.Hide();
	}
	
	public void ButtonCreditsSelected()
	{
		AudioManager.Instance.PlaySFx(AudioManager.Instance.optionsMenuOptionViewSelected);
		optionsView.Hide();
		scoresView.Hide();
		creditsView.Show();
	}
	
	public void ButtonOptionsBackSelected()
	{
		AudioManager.Instance.PlaySFx(AudioManager.Instance.optionsMenuReturnToMainMenu);
		StartCoroutine(CoroutineGoToMainMenuFromOptions());
	}
	
	public void ButtonHelpGuideSelected()
	{
		StartCoroutine(CoroutineGoToHelpGuide());
	}
	
	public void ButtonHelpBackSelected()
	{
		AudioManager.Instance.PlaySFx(AudioManager.Instance.optionsMenuReturnToMainMenu);
		StartCoroutine(CoroutineGoToMainMenuFromHelp());
	}
	
	
	#region ANIMATIONS
	
	// ANIMATION
	public void LoadView()
	{
		// ensure that the other options are hidden
		optionsView.Hide();
		scoresView.Hide();
		creditsView.Hide();
		howToPlayView.Hide();
		
		// make sure the darkening is in the initial spot
		Vector3 pos = imageDarkening.gameObject.transform.localPosition;
		// The darkening starts parked at x 33.5 so the options and help transitions can slide it
		// in to 7.6.
		pos.x = xDarkeningHidePos;
		imageDarkening.gameObject.transform.localPosition = pos;
		
		// load the textures onto the MainMenu materials
		LoadTextures();
			
		// start the co-routine
		StartCoroutine(kCoroutineMain);
	}
	
	public void UnloadView()
	{
		// Clearing mainTexture drops the materials' references to the loaded textures.
		UnloadTextures();
		StopCoroutine(kCoroutineMain);
	}
	
	public void LoadTextures()
	{
		// Textures go onto material assets, so every renderer that uses matFogBG or matPeopleBG
		// shows them.
		ResourceWrapper.Instance.SetMaterialTexture(kFogResource, matFogBG);
		ResourceWrapper.Instance.SetMaterialTexture(kPeopleResource, matPeopleBG);
	}
	
	public void UnloadTextures()
	{
		matFogBG.mainTexture = null;
		matPeopleBG.mainTexture = null;
	}
	
	/// <summary>
	/// Start delegate for button slides: plays the appearing sound as a button begins to move.
	/// </summary>
	protected void AnimationDelegateButtonStarted(EZAnimation anim)
	{
		AudioManager.Instance.PlaySFx(AudioManager.Instance.mainMenuButtonAppearing);
	}
	
	/// <summary>
	/// Removing the finished animation is what lets the polling loops in the transition coroutines
	/// see buttonAnimations drain to empty.
	/// </summary>
	protected void AnimationDelegateButtonStopped(EZAnimation anim)
	{
		AudioManager.Instance.PlaySFx(AudioManager.Instance.mainMenuButtonAppeared);
		buttonAnimations.Remove(anim);
	}
	
	/// <summary>
	/// Same removal without the arrival sound, used for slides that take buttons away.
	/// </summary>
	protected void AnimateDelegateButtonStoppedNoSound (EZAnimation anim) 
	{
		buttonAnimations.Remove(anim);
	}
	
	protected void AnimationDelegateLogoAppearing(EZAnimation anim)
	{
		AudioManager.Instance.PlaySFx(AudioManager.Instance.mainMenuLogoClank);
	}
	
	#endregion
	#region ANIMATION TUTORIAL
	protected IEnumerator CoroutineShowTutorialDialog()
	{
		// Looked up by tag on each call; the dialog used is the shared main-menu dialog owned by
		// that controller.
		MenuSystemViewController menuVC = GameObject.FindGameObjectWithTag( MenuSystemViewController.kTag ).GetComponent<MenuSystemViewController>();
		
		// show the appropriate button
		menuVC.dialogMainMenu.Show( Localization.GetString (Localization.StringKey.UI_MenuMainPanelView_TutorialDialog_Description),
									Localization.GetString (Localization.StringKey.UI_MenuMainPanelView_TutorialDialog_Play), 
									TutorialDialogConfirmed,
									Localization.GetString (Localization.StringKey.UI_MenuMainPanelView_TutorialDialog_Skip), 
									TutorialDialogCancelled);
		// The coroutine only opens the dialog; the rest of the flow runs in the callbacks passed
		// to Show.
		yield return null;
	}
	
	protected void TutorialDialogCancelled()
	{
		// Skip still marks the video as watched, so the prompt does not return, and then takes the
		// same branch as the else path of ButtonPlayPressed.
		GameOptions.Instance.HelpVideo1Watched = true;
		if (GameModel.Instance.GameStateInProgress()) 
		{
			StartCoroutine(CoroutineShowContinueDialog());
		}
		else {
			GoToInvestigatorPickScreen();
		}
	}
	
	protected void TutorialDialogConfirmed()
	{
		// Subscribing before PlayVideo lets a Done raised during playback reach this view;
		// TutorialVideoDone unsubscribes, so the handler runs once per confirmation.
		VideoCanvasView.Instance.Done += TutorialVideoDone;
		VideoCanvasView.Instance.PlayVideo(VideoCanvasView.VideoType.HowToPlay1);
		GameOptions.Instance.HelpVideo1Watched = true;
	}
	
	protected void TutorialVideoDone()
	{
		VideoCanvasView.Instance.Done -= TutorialVideoDone;
		// After the tutorial the flow goes straight to investigator selection without the
		// continue-game prompt.
		GoToInvestigatorPickScreen();
	}
	
	#endregion
	
	#region CONTINUE GAME
	protected IEnumerator CoroutineShowContinueDialog()
	{
		MenuSystemViewController menuVC = GameObject.FindGameObjectWithTag( MenuSystemViewController.kTag ).GetComponent<MenuSystemViewController>();
		
		// show the appropriate button
		menuVC.dialogMainMenu.Show(Localization.GetString(Localization.StringKey.UI_MenuMainPanelView_ContinueDialog_Description), 
								   Localization.GetString(Localization.StringKey.UI_MenuMainPanelView_ContinueDialog_ContinueGame), 
								   ContinueDialogConfirmed, 
								   Localization.GetString(Localization.StringKey.UI_MenuMainPanelView_ContinueDialog_NewGame), 
								   ContinueDialogCancelled);
		yield return null;
	} 
	
	/// <summary>
	/// Continue resumes the saved game behind a screen wipe; New Game goes to investigator
	/// selection instead.
	/// </summary>
	protected void ContinueDialogConfirmed()
	{
		StartCoroutine(CoroutineGoToGame());
	}
	
	protected void ContinueDialogCancelled()
	{
		GoToInvestigatorPickScreen();
	}
	#endregion

	// MAIN MENU
	protected IEnumerator CoroutineShowMainMenu() 
	{
		// set initial positions
		imageGameLogo.transform.localPosition = logoOffscreen;
		// From mode with logoOffscreen as start: the logo falls from y 15 to 4.5 over 1 s after a
		// 0.5 s delay, bouncing at the end, and the start delegate plays the clank.
		AnimatePosition.Do(imageGameLogo.gameObject, EZAnimation.ANIM_MODE.From, logoOffscreen, logoOnscreen, EZAnimation.bounceOut, 1.0f, 0.5f, AnimationDelegateLogoAppearing, null);
		
		// shuffle buttons up into place
		int numButtons = 0;
		foreach (UIButton toShow in mainMenuButtons)
		{
			
			toShow.controlIsEnabled = true;		// give the buttons control
			// Each button is snapped below the screen before its slide, so it rises from the same
			// spot on every run.
			toShow.transform.localPosition = buttonHidePos;
			Vector3 moveToPos = buttonStartPos4;
			// Three-button layout starts lower; with four buttons index n lands at -2 - 2n, giving
			// -2, -4, -6 and -8.
			if (mainMenuButtons.Count == 3) {
				moveToPos = buttonStartPos3;
			}
			moveToPos.y += yOffset * numButtons;
			// Delay is (n + 2) × 0.25 s, so the buttons start at 0.5, 0.75, 1.0 and 1.25 s, the
			// first one together with the logo.
			buttonAnimations.Add(
				AnimatePosition.Do(	  toShow.gameObject, EZAnimation.ANIM_MODE.From, buttonHidePos, 
									  moveToPos, EZAnimation.cubicOut, showButtonDur, 
									  (		numButtons+2) * showButtonDelay, 
									  AnimationDelegateButtonStarted, AnimationDelegateButtonStopped)
				);
			numButtons++;
		}
		
		// do the lightning thing
		while(true) {
			// Endless loop: wait a random 6 to 12 s, then play one burst; it ends only when the
			// coroutine is stopped by name.
			float nextLightningStart = Time.time + Random.Range (kLightningFrequencyMin, kLightningFrequencyMax);
			while (Time.time < nextLightningStart) {
				yield return null;
			}
			// lightning time
			float lightningDuration = Random.Range (0.1f, 0.25f);
			// Int Random.Range excludes its max, hence the +1, giving 4 to 6 flashes.
			int numFlashes = Random.Range(kNumLightningFlashesMin, kNumLightningFlashesMax + 1);
			int curFlash = 0;
			// Steps alternate bright 0.8 grey and neutral, starting bright, and the whole burst
			// lasts lightningDuration: 0.2 s over 5 flashes is 0.04 s per step, giving bright,
			// neutral, bright, neutral, bright.
			bool isLightning = true;
			while(curFlash < numFlashes) {
				if (isLightning) {
					matPeopleBG.color = new Color(0.8f, 0.8f, 0.8f, 1);
				}
				else {
					matPeopleBG.color = neutralColor;
				}
				isLightning = !isLightning;
				curFlash++;
				yield return new WaitForSeconds(lightningDuration/numFlashes);
			}
			// Reset in case the burst ended on a bright step; the thunder sound plays only after
			// the flashes.
			matPeopleBG.color = neutralColor;
			AudioManager.Instance.PlaySFx(AudioManager.Instance.mainMenuLightning);
		}

	}
	
	#region SWITCH TO INV MENU
	protected IEnumerator CoroutineGoToInvestigatorMenu()
	{
		AudioManager.Instance.PlaySFx(AudioManager.Instance.mainMenuButtonSelected);
		
		// Clears any lightning tint, since GoToInvestigatorPickScreen may have stopped the loop in
		// the middle of a bright step.
		matPeopleBG.color = neutralColor;
		
		MenuSystemViewController menuVC = GameObject.FindGameObjectWithTag( MenuSystemViewController.kTag ).GetComponent<MenuSystemViewController>();
		// The panel switch waits the wipe's duration so it happens while the screen is covered;
		// WipeFade then reveals the new panel.
		menuVC.WipeToCenterFromRight();
		
		// wait for wipe to hit
		yield return new WaitForSeconds(MenuSystemViewController.kWipeDuration);
		
		menuVC.ShowInvestigatorPanel();
		
		// wipe back off
		menuVC.WipeFade();
	}
	
	#endregion
	
	#region HELP
	protected IEnumerator CoroutineGoToHelpMenu()
	{
		// Stops slides still running so the list holds only the hide slides added below, which the
		// wait then tracks.
		StopButtonAnimations();
		int numButtons = 0;
		foreach (UIButton toHide in mainMenuButtons)
		{
			// Controls are disabled first so buttons cannot be pressed while they leave.
			toHide.controlIsEnabled = false;
			Vector3 moveToPos = buttonStartPos4;
			if (mainMenuButtons.Count == 3) {
				moveToPos = buttonStartPos3;
			}
			moveToPos.y += yOffset * numButtons;
			// Buttons slide sideways to x -6 at their own y, all at once with no delay.
			moveToPos.x = xOffsetHideButtons;
			
			buttonAnimations.Add(
				AnimatePosition.Do(	  toHide.gameObject, EZAnimation.ANIM_MODE.To, 
									  moveToPos, EZAnimation.cubicOut, showButtonDur, 
									  0,
									  AnimationDelegateButtonStarted, AnimateDelegateButtonStoppedNoSound)
				);			
			numButtons++;
		}
		
		Vector3 shadeMoveToPos = imageDarkening.transform.localPosition;
		shadeMoveToPos.x = xDarkeningShowPos;
		// The darkening slides from x 33.5 to 7.6 over the same 0.5 s; it is not added to the
		// list, so only button slides are waited on.
		AnimatePosition.Do(imageDarkening.gameObject, EZAnimation.ANIM_MODE.To, shadeMoveToPos, EZAnimation.linear, showButtonDur, 0, null, null);
		// Checks every 0.1 s until each hide slide's stop delegate has removed it.
		while (buttonAnimations.Count > 0) {
			yield return new WaitForSeconds(0.1f);
		}	
		while (buttonAnimations.Count > 0) {
			yield return new WaitForSeconds(0.1f);
		}

		// HOWTO view
		numButtons = 0;
		// The How To Play radio button is preselected to match the view shown below.
		buttonHelpHowToPlay.Value = true;
		foreach (AutoSpriteControlBase toShow in helpMenuButtons)
		{
			toShow.controlIsEnabled = true;		// give the buttons control
			toShow.transform.localPosition = buttonHidePos;
			// Help buttons always use the three-button column: y -3.5, -5.5 and -7.5, with delays
			// of 0, 0.25 and 0.5 s.
			Vector3 moveToPos = buttonStartPos3;
			moveToPos.y += yOffset * numButtons;
			buttonAnimations.Add(
				AnimatePosition.Do(	  toShow.gameObject, EZAnimation.ANIM_MODE.From, buttonHidePos, 
									  moveToPos, EZAnimation.cubicOut, showButtonDur, 
									  (		numButtons) * showButtonDelay, 
									  AnimationDelegateButtonStarted, AnimationDelegateButtonStopped)
				);
			numButtons++;
		}
		howToPlayView.Show();
		
		yield return new WaitForSeconds(0.5f);
	}
	
	protected IEnumerator CoroutineGoToHelpGuide()
	{
		AudioManager.Instance.PlaySFx(AudioManager.Instance.mainMenuButtonSelected);
		
		// Resets the tint, wipes in, and calls GoToHelp once the screen is covered.
		matPeopleBG.color = neutralColor;
		
		MenuSystemViewController menuVC = GameObject.FindGameObjectWithTag( MenuSystemViewController.kTag ).GetComponent<MenuSystemViewController>();
		menuVC.WipeToCenterFromRight();
		
		// wait for wipe to hit
		yield return new WaitForSeconds(MenuSystemViewController.kWipeDuration);
		
		menuVC.GoToHelp();
		
		yield return null;
	}
	
	#endregion help
	
	#region Options
	protected IEnumerator CoroutineGoToOptionsMenu()
	{
		AudioManager.Instance.PlaySFx(AudioManager.Instance.mainMenuButtonSelected);
		// Stops leftover slides so the wait below tracks only the hide slides.
		StopButtonAnimations();
		int numButtons = 0;
		foreach (UIButton toHide in mainMenuButtons)
		{
			toHide.controlIsEnabled = false;
			Vector3 moveToPos = buttonStartPos4;
			if (mainMenuButtons.Count == 3) {
				moveToPos = buttonStartPos3;
			}
			moveToPos.y += yOffset * numButtons;
			moveToPos.x = xOffsetHideButtons;
			
			buttonAnimations.Add(
				AnimatePosition.Do(	  toHide.gameObject, EZAnimation.ANIM_MODE.To, 
									  moveToPos, EZAnimation.cubicOut, showButtonDur, 
									  0,
									  AnimationDelegateButtonStarted, AnimateDelegateButtonStoppedNoSound)
				);			
			numButtons++;
		}
		
		Vector3 shadeMoveToPos = imageDarkening.transform.localPosition;
		shadeMoveToPos.x = xDarkeningShowPos;
		AnimatePosition.Do(imageDarkening.gameObject, EZAnimation.ANIM_MODE.To, shadeMoveToPos, EZAnimation.linear, showButtonDur, 0, null, null);
		while (buttonAnimations.Count > 0) {
			yield return new WaitForSeconds(0.1f);
		}	
		while (buttonAnimations.Count > 0) {
			yield return new WaitForSeconds(0.1f);
		}
		
		// options view
		numButtons = 0;
		// The Options radio button is preselected to match the panel shown below.
		buttonOptionsView.Value = true;
		foreach (AutoSpriteControlBase toShow in optionMenuButtons)
		{
			toShow.controlIsEnabled = true;		// give the buttons control
			toShow.transform.localPosition = buttonHidePos;
			// The four option buttons use the four-button column, y -2 to -8, with delays of 0 to
			// 0.75 s.
			Vector3 moveToPos = buttonStartPos4;
			moveToPos.y += yOffset * numButtons;
			buttonAnimations.Add(
				AnimatePosition.Do(	  toShow.gameObject, EZAnimation.ANIM_MODE.From, buttonHidePos, 
									  moveToPos, EZAnimation.cubicOut, showButtonDur, 
									  (		numButtons) * showButtonDelay, 
									  AnimationDelegateButtonStarted, AnimationDelegateButtonStopped)
				);
			numButtons++;
		}
		optionsView.Show();
		yield return new WaitForSeconds(0.5f);
	}
	
	// the option buttons are hidden in reverse order
	protected IEnumerator CoroutineGoToMainMenuFromOptions()
	{
		int numButtons = 0;
		// All three panels are hidden and their radio buttons cleared, so the next visit starts
		// from the Options selection that CoroutineGoToOptionsMenu sets.
		optionsView.Hide();
		buttonOptionsView.Value = false;
		scoresView.Hide();
		buttonScoresView.Value = false;
		creditsView.Hide();
		buttonCreditsView.Value = false;
#region return main menu
		// Back leaves first with no delay and Options last at 0.75 s, each sinking to the spot
		// below the screen.
		for(int i = optionMenuButtons.Count - 1; i >= 0; i--)
		{
			AutoSpriteControlBase toHide = optionMenuButtons[i];
			toHide.controlIsEnabled = false;
			buttonAnimations.Add(
				AnimatePosition.Do(	  toHide.gameObject, EZAnimation.ANIM_MODE.To, 
									  buttonHidePos, EZAnimation.cubicIn, showButtonDur, 
									  (		numButtons) * showButtonDelay, 
									  AnimationDelegateButtonStarted, AnimateDelegateButtonStoppedNoSound)
				);
			numButtons++;
		}
		Vector3 shadeMoveToPos = imageDarkening.transform.localPosition;
		shadeMoveToPos.x = xDarkeningHidePos;
		AnimatePosition.Do(imageDarkening.gameObject, EZAnimation.ANIM_MODE.To, shadeMoveToPos, EZAnimation.linear, showButtonDur, 0, null, null);
		// The main buttons come back only after every option button's slide has been removed from
		// the list.
		while (buttonAnimations.Count > 0) {
			yield return new WaitForSeconds(0.1f);
		}
#endregion
#region show main menu 
		// show the menu
		numButtons = 0;
		foreach (UIButton toShow in mainMenuButtons)
		{
			toShow.controlIsEnabled = true;		// give the buttons control
			Vector3 moveToPos = buttonStartPos4;
			if (mainMenuButtons.Count == 3) {
				moveToPos = buttonStartPos3;
			}
			moveToPos.y += yOffset * numButtons;
			// Main buttons move To their column slots from x -6, where the options transition left
			// them, all together with no stagger.
			buttonAnimations.Add(
				AnimatePosition.Do(	  toShow.gameObject, EZAnimation.ANIM_MODE.To, 
									  moveToPos, EZAnimation.cubicOut, showButtonDur, 
									  0,
									  AnimationDelegateButtonStarted, AnimationDelegateButtonStopped)
				);
			numButtons++;
		}
#endregion		
		
	}
	
	
	protected IEnumerator CoroutineGoToMainMenuFromHelp()
	{
		int numButtons = 0;
		howToPlayView.Hide();
		buttonHelpHowToPlay.Value = false;
#region return main menu
		// Same reverse order: the main-menu button leaves first, and How To Play leaves last at
		// 0.5 s.
		for(int i = helpMenuButtons.Count - 1; i >= 0; i--)
		{
			AutoSpriteControlBase toHide = helpMenuButtons[i];
			toHide.controlIsEnabled = false;
			buttonAnimations.Add(
				AnimatePosition.Do(	  toHide.gameObject, EZAnimation.ANIM_MODE.To, 
									  buttonHidePos, EZAnimation.cubicIn, showButtonDur, 
									  (		numButtons) * showButtonDelay, 
									  AnimationDelegateButtonStarted, AnimateDelegateButtonStoppedNoSound)
				);
			numButtons++;
		}
		Vector3 shadeMoveToPos = imageDarkening.transform.localPosition;
		shadeMoveToPos.x = xDarkeningHidePos;
		AnimatePosition.Do(imageDarkening.gameObject, EZAnimation.ANIM_MODE.To, shadeMoveToPos, EZAnimation.linear, showButtonDur, 0, null, null);
		// Main buttons wait until every help button's slide has left the list.
		while (buttonAnimations.Count > 0) {
			yield return new WaitForSeconds(0.1f);
		}
#endregion
#region show main menu 
		// show the menu
		numButtons = 0;
		foreach (UIButton toShow in mainMenuButtons)
		{
			toShow.controlIsEnabled = true;		// give the buttons control
			Vector3 moveToPos = buttonStartPos4;
			if (mainMenuButtons.Count == 3) {
				moveToPos = buttonStartPos3;
			}
			moveToPos.y += yOffset * numButtons;
			// Main buttons slide back from x -6 to their slots together, playing the arrival
			// sound.
			buttonAnimations.Add(
				AnimatePosition.Do(	  toShow.gameObject, EZAnimation.ANIM_MODE.To, 
									  moveToPos, EZAnimation.cubicOut, showButtonDur, 
									  0,
									  AnimationDelegateButtonStarted, AnimationDelegateButtonStopped)
				);
			numButtons++;
		}
#endregion		
		
	}
	#endregion Options
	
	#region shared
	
	protected IEnumerator CoroutineGoToGame()
	{
		// Continuing a saved game: wipe, wait for the screen to be covered, then call
		// StartGameFromSaveState.
		matPeopleBG.color = neutralColor;
		
		MenuSystemViewController menuVC = GameObject.FindGameObjectWithTag( MenuSystemViewController.kTag ).GetComponent<MenuSystemViewController>();
		menuVC.WipeToCenterFromRight();
		
		// wait for wipe to hit
		yield return new WaitForSeconds(MenuSystemViewController.kWipeDuration);
		
		menuVC.StartGameFromSaveState();
	}
	
	
	#endregion
	
	#region helper functions
	
	protected void StopButtonAnimations()
	{
		// Keeps stopping the animation at the head of the list while the list is not empty; the
		// stop delegates of this class remove their animation, and the final Clear empties
		// whatever is left.
		for (int iterations = 0; buttonAnimations.Count > 0 || iterations > 500; iterations++) {
			buttonAnimations[0].Stop();
		}
		buttonAnimations.Clear();
	}
	
	protected void StopMainMenuAnimation()
	{
		// Stops the loop by name, then resets the tint, because the loop may be stopped during a
		// bright step.
		StopCoroutine(kCoroutineMain);
		matPeopleBG.color = neutralColor;
	}
	
	protected void Localize()
	{
		buttonHelpGuide.Text = Localization.GetString(Localization.StringKey.UI_MenuHelp_HelpGuide);
		buttonHelpHowToPlay.Text = Localization.GetString(Localization.StringKey.UI_MenuHelp_HowToPlay);
		buttonHelpMainMenu.Text = Localization.GetString(Localization.StringKey.UI_MenuHelp_MainMenu);
		
		buttonPlay.Text = Localization.GetString (Localization.StringKey.UI_MenuMainPanelView_Play);
		buttonHelp.Text = Localization.GetString (Localization.StringKey.UI_MenuMainPanelView_Help);
		buttonOptions.Text = Localization.GetString (Localization.StringKey.UI_MenuMainPanelView_Options);
		buttonExit.Text = Localization.GetString (Localization.StringKey.UI_MenuMainPanelView_Exit);
		
		buttonOptionsView.Text = Localization.GetString(Localization.StringKey.UI_MenuOptions_Options);
		buttonScoresView.Text = Localization.GetString(Localization.StringKey.UI_MenuOptions_Scores);
		buttonCreditsView.Text = Localization.GetString(Localization.StringKey.UI_MenuOptions_Credits);
		buttonBack.Text = Localization.GetString(Localization.StringKey.UI_MenuOptions_MainMenu);
	}
	
	/* ANIMATIONS */
	protected void GoToInvestigatorPickScreen()
	{
		// The main-menu loop is stopped before the wipe, so no lightning or thunder runs during
		// the transition.
		StopMainMenuAnimation();
		StartCoroutine(CoroutineGoToInvestigatorMenu());
	}
	
	#endregion
}
