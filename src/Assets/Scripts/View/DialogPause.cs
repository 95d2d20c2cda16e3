/*
 * Pause dialog that slides in from a vertical offset, fills its localized labels, shows the
 * current in-game score and mirrors the music and SFx settings onto two-state toggles. It switches
 * between three panels (NormalView, VideoView, ResignView) by activating one and deactivating the
 * others. Picking a help video hides the whole dialog while VideoCanvasView plays it, and
 * HelpVideoDone brings the dialog back on the video list. Confirming resignation posts a
 * GameOver_Resign notification.
 */
using UnityEngine;

public class DialogPause : DialogBase
{
    public override void Show() {
        
        gameObject.SetActiveRecursively(true);
        // The resting position is captured here and reused by AnimateHide, so Show must run before
        // AnimateHide for the hide target to be right.
        vDefaultPos = gameObject.transform.localPosition;
        Vector3 vStart = vDefaultPos;
        vStart.y = vStart.y + kDefaultShowYOffset;
        // FromTo runs from the offset start back to the current local position, so the dialog ends
        // at its resting place; there is no delay and no callback.
        AnimatePosition.Do(gameObject, EZAnimation.ANIM_MODE.FromTo, vStart, gameObject.transform.localPosition, EZAnimation.linear, kDefaultShowDuration, 0f, null, null);
        
        AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogPauseAppear);
        
        textTitle.Text = Localization.GetString(Localization.StringKey.UI_DialogPause_Title);
        buttonResign.Text = Localization.GetString(Localization.StringKey.UI_DialogPause_Resign);
        textScoresLabel.Text = Localization.GetString(Localization.StringKey.UI_DialogPause_ScoreLabel);
        textScore.Text = ScoreKeeper.Instance.CalculateInGameScore().ToString();
        
        buttonMusic.Text = Localization.GetString(Localization.StringKey.UI_DialogPause_MusicLabel);
        // State 0 means enabled and state 1 means disabled; ToggleMusic and ToggleSFx read the
        // same mapping back.
        if (AudioManager.Instance.MusicEnabled) {
            buttonMusic.SetState(0);
        } else {
            buttonMusic.SetState(1);
        }
        buttonSFx.Text = Localization.GetString(Localization.StringKey.UI_DialogPause_SFxLabel);
        if (AudioManager.Instance.SFxEnabled) {
            buttonSFx.SetState(0);
        } else {
            buttonSFx.SetState(1);
        }
        buttonHelpGuide.Text = Localization.GetString(Localization.StringKey.UI_DialogPause_HelpGuide);
        buttonHelpVideos.Text = Localization.GetString(Localization.StringKey.UI_DialogPause_HelpVideos);
        
        buttonVideo1.Text = Localization.GetString(Localization.StringKey.UI_DialogPause_HelpVideo1);
        buttonVideo2.Text = Localization.GetString(Localization.StringKey.UI_DialogPause_HelpVideo2);
        buttonVideo3.Text = Localization.GetString(Localization.StringKey.UI_DialogPause_HelpVideo3);
        buttonVideo4.Text = Localization.GetString(Localization.StringKey.UI_DialogPause_HelpVideo4);
        
        textResignTitle.Text = Localization.GetString(Localization.StringKey.UI_DialogPause_Resign_Text);
        
        // The recursive activation above also switched on every panel, so these two are turned off
        // to leave only NormalView visible.
        ResignView.SetActiveRecursively(false);
        VideoView.SetActiveRecursively(false);
    }
    
    /// <summary>
    /// Moves from wherever the dialog is to vDefaultPos plus the same offset used by Show, and
    /// passes AnimationDelegateHideAnimationDone as the completion callback.
    /// </summary>
    protected override void AnimateHide() {
        Vector3 vEnd = vDefaultPos;
        vEnd.y = vEnd.y + kDefaultShowYOffset;
        AnimatePosition.Do(gameObject, EZAnimation.ANIM_MODE.To, vEnd, EZAnimation.linear, kDefaultShowDuration, 0f, null, AnimationDelegateHideAnimationDone);
        
        AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogPauseHide);
    }
    
    public void ToggleMusic() {
        // Applies the toggle's current state with the 0 = enabled, 1 = disabled mapping; any other
        // state number changes nothing.
        switch(buttonMusic.StateNum) {
        case 0:
            AudioManager.Instance.SetMusicEnabled(true);
            break;
        case 1:
            AudioManager.Instance.SetMusicEnabled(false);
            break;
        }
    }
    
    public void ToggleSFx() {
        switch(buttonSFx.StateNum) {
        case 0:
            AudioManager.Instance.SetSFxEnabled(true);
            break;
        case 1:
            AudioManager.Instance.SetSFxEnabled(false);
            break;
        }
    }
    
    public void HelpGuideSelected() {
        // The help dialog is requested first, then ConfirmDialog closes this one.
        DialogViewController.Instance.ShowDialog(DialogViewController.Instance.dialogHelp);
        ConfirmDialog();
    }
    
    public void HelpVideosSelected() {

        AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogGenericSelectionMade);
        
        // Replaces the main panel with the list of help videos.
        NormalView.SetActiveRecursively(false);
        VideoView.SetActiveRecursively(true);
    }
    
    public void ShowHelpVideo1() {
        
        AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogGenericSelectionMade);
        
        // Subscribing before PlayVideo lets the end of playback reach HelpVideoDone, which removes
        // the handler again.
        VideoCanvasView.Instance.Done += HelpVideoDone;
        VideoCanvasView.Instance.PlayVideo(VideoCanvasView.VideoType.HowToPlay1);
        // The watched flag is set when playback starts, not when it finishes.
        GameOptions.Instance.HelpVideo1Watched = true;
        
        // The whole dialog is hidden while the video plays; HelpVideoDone reactivates it.
        gameObject.SetActiveRecursively(false);
        
    }
    
    /// <summary>
    /// Same sequence as ShowHelpVideo1, for the second video and its watched flag.
    /// </summary>
    public void ShowHelpVideo2() {
        
        AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogGenericSelectionMade);
        
        VideoCanvasView.Instance.Done += HelpVideoDone;
        VideoCanvasView.Instance.PlayVideo(VideoCanvasView.VideoType.HowToPlay2);
        GameOptions.Instance.HelpVideo2Watched = true;
        
        gameObject.SetActiveRecursively(false);
        
    }
    
    /// <summary>
    /// Same sequence as ShowHelpVideo1, for the third video and its watched flag.
    /// </summary>
    public void ShowHelpVideo3() {
        
        AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogGenericSelectionMade);
        
        VideoCanvasView.Instance.Done += HelpVideoDone;
        VideoCanvasView.Instance.PlayVideo(VideoCanvasView.VideoType.HowToPlay3);
        GameOptions.Instance.HelpVideo3Watched = true;
        
        gameObject.SetActiveRecursively(false);
        
    }
    
    /// <summary>
    /// Same sequence as ShowHelpVideo1, for the fourth video and its watched flag.
    /// </summary>
    public void ShowHelpVideo4() {
        
        AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogGenericSelectionMade);
        
        VideoCanvasView.Instance.Done += HelpVideoDone;
        VideoCanvasView.Instance.PlayVideo(VideoCanvasView.VideoType.HowToPlay4);   
        GameOptions.Instance.HelpVideo4Watched = true;

        gameObject.SetActiveRecursively(false);
        
    }
    
    /// <summary>
    /// Returns from the video list to the main panel.
    /// </summary>
    public void HelpVideosCancelled() {
        
        AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogGenericSelectionMade);
        
        VideoView.SetActiveRecursively(false);
        NormalView.SetActiveRecursively(true);
        
    }
    
    public void HelpVideoDone() {
        
        // Unsubscribing keeps handlers from piling up when several videos are watched in turn.
        VideoCanvasView.Instance.Done -= HelpVideoDone;
        
        // Recursive activation turns on every panel, so the following lines set the visibility
        // again to show only the video list.
        gameObject.SetActiveRecursively(true);
        VideoView.SetActiveRecursively(true);
        NormalView.SetActiveRecursively(false);
        ResignView.SetActiveRecursively(false);
        
    }
    
    /// <summary>
    /// Swaps the main panel for the resign confirmation; ResignCancelled reverses this swap.
    /// </summary>
    public void ResignSelected() {
        
        NormalView.SetActiveRecursively(false);
        ResignView.SetActiveRecursively(true);
        AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogPauseResignTapped);
    }
    
    public void ResignCancelled() {
        
        NormalView.SetActiveRecursively(true);
        ResignView.SetActiveRecursively(false);
        AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogResignCancelled);
    }
    
    public void ResignConfirmed() {
        
        AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogResignConfirmed);
        // The notification is posted with a null second argument; this method does not hide the
        // dialog itself.
        GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.GameOver_Resign),null);
    }
    
    
    /// <summary>
    /// Main panel, holding resign, help, audio toggles and score.
    /// </summary>
    public UnityEngine.GameObject NormalView;
    public UIButton buttonResign;
    public UIButton buttonHelpVideos;
    public UIButton buttonHelpGuide;
    public UIStateToggleBtn buttonMusic;
    public UIStateToggleBtn buttonSFx;
    public SpriteText textScoresLabel;
    public SpriteText textScore;
    
    /// <summary>
    /// Panel listing the four help videos.
    /// </summary>
    public UnityEngine.GameObject VideoView;
    public UIButton buttonVideo1;
    public UIButton buttonVideo2;
    public UIButton buttonVideo3;
    public UIButton buttonVideo4;
    
    
    /// <summary>
    /// Panel asking the player to confirm resignation.
    /// </summary>
    public UnityEngine.GameObject ResignView;
    public SpriteText textResignTitle;
    public UIButton buttonResignConfirm;
    public UIButton buttonResignCancel;
}
