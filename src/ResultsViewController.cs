/*
 * Runs the end-of-game results screen. Start places the wipe off screen, plays a victory or loss
 * video (a resign skips it) and marks the game over. When the video ends, the scores panel is
 * shown. Leaving for the main menu slides a black wipe over the screen, saves a leaderboard entry
 * if a name was entered, ends the game and loads the MainMenu scene.
 */
using UnityEngine;
using PreviewLabs;
using System.Collections;

public class ResultsViewController : MonoBehaviour
{
    public static string kTag = "ResultsViewController";

    public PackedSprite imageBlackWipe;
    public ResultsScoreView scoreView;
    public ResultsBreakdownView breakdownView;
    public UIButton mainMenuButton;
    
    public Material matBG;
    
    /// <summary>
    /// The wipe rests 35 units to the side and slides to x 0 to cover the screen. Both keep z at
    /// -4.
    /// </summary>
    private Vector3 v3WipeOff = new Vector3(35f, 0f, -4f);
    private Vector3 v3WipeOn = new Vector3(0f, 0f, -4f);

    public void Start()
    {
        iPhoneKeyboard.hideInput = true;
        
        imageBlackWipe.transform.localPosition = v3WipeOff;
        Localize();
        ShowAppropriateEndVideo();

        GameModel.Instance.GameOver();
        mainMenuButton.controlIsEnabled = true;
        ResourceWrapper.Instance.SetMaterialTexture("LocationBGs/WhenNightFalls", matBG);
    }
    
    void OnApplicationPause(bool isPaused)
    {
        if(!isPaused)
        {
            // The background texture is set again on resume, because the material's texture is
            // reloaded after a pause.
            ResourceWrapper.Instance.SetMaterialTexture("LocationBGs/WhenNightFalls", matBG);
        }
    }
            
    public void ShowScoresPanel()
    {
        AudioManager.Instance.PlaySFx(AudioManager.Instance.resultsBackSelected);
        
        scoreView.LoadModel();
        ShowPanel(scoreView.gameObject);
    }

    public void ShowBreakdownPanel()
    {
        AudioManager.Instance.PlaySFx(AudioManager.Instance.resultsMenuBreakdownSelected);
        
        breakdownView.LoadModel();
        ShowPanel(breakdownView.gameObject);
    }

    public void ShowMainMenu()
    {
        StartCoroutine(CoroutineGoToMainMenu());
        
        // Disabling the button stops a second tap from starting another coroutine and saving the
        // score twice.
        mainMenuButton.controlIsEnabled = false;
    }

    protected IEnumerator CoroutineGoToMainMenu()
    {
        AnimatePosition.Do(imageBlackWipe.gameObject, EZAnimation.ANIM_MODE.To, v3WipeOn, EZAnimation.linear, 0.5f);
        AudioManager.Instance.PlaySFx(AudioManager.Instance.resultsMenuMainMenuSelected);
        // The 0.6 s wait outlasts the 0.5 s wipe, so the screen is covered before saving and
        // loading.
        yield return new WaitForSeconds(0.6f);

        //save last score
        string saveName = scoreView.SaveGameName;

        // An empty name skips the leaderboard, so no entry is saved.
        if(saveName != string.Empty)
        {
            int finalScore = ScoreKeeper.Instance.CalculateEndGameScore();
            Leaderboard.Instance.AddEntry(finalScore, saveName);
            Leaderboard.Instance.Save();
            PreviewLabs.PlayerPrefs.Flush();
        }
        
        GameModel.Instance.EndCurrentGame();
        yield return new WaitForSeconds(0.1f);
        
        Application.LoadLevel("MainMenu");
    }

    protected void ShowPanel(GameObject panel)
    {
        // Both panels are hidden first, so exactly one panel is shown afterwards.
        scoreView.gameObject.SetActiveRecursively(false);
        breakdownView.gameObject.SetActiveRecursively(false);
        
        panel.SetActiveRecursively(true);
    }

    protected void ShowAppropriateEndVideo()
    {
        bool victoryMovie = false;
        
        switch(GameModel.Instance.EndReason)
        {
            case GameModel.GameOverReason.Resign:
                // A resign shows the scores at once, without a video or a Done subscription.
                VideoDone();
                return;
            
            case GameModel.GameOverReason.ElderSignVictory:
            case GameModel.GameOverReason.DoomTrackVictory:
            {
                victoryMovie = true;
                break;
            }
        }
               
        VideoCanvasView.Instance.Done += VideoDone;    // must be first
        
        if(victoryMovie == true)
        {
            VideoCanvasView.Instance.PlayVideo(VideoCanvasView.VideoType.Victory);
        }
        else
        {
            // Any end reason other than the two victories, including ones not listed in the
            // switch, plays the loss video.
            VideoCanvasView.Instance.PlayVideo(VideoCanvasView.VideoType.Loss);
        }
    }

    protected void Localize()
    {
        mainMenuButton.Text = Localization.GetString(Localization.StringKey.UI_ResultsViewController_MainMenuButton);
    }

    protected void VideoDone()
    {
        // Unsubscribing keeps a later Done from the shared video view from calling this controller
        // again.
        VideoCanvasView.Instance.Done -= VideoDone;
        scoreView.ResetSaveGameName();
        ShowScoresPanel();
    }
}
