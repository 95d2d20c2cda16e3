/// <summary>
/// Asks whether to play one of four help videos, set through LoadModel, and marks that video as
/// watched as soon as the dialog is shown. Confirm plays the video; cancel only closes.
/// </summary>
public class DialogVideoTutorial : DialogBase
{
    /// <summary>
    /// Used when LoadModel is not called before Show.
    /// </summary>
    protected VideoCanvasView.VideoType dialogType = VideoCanvasView.VideoType.HowToPlay1;
    
    public void LoadModel(VideoCanvasView.VideoType toLoad) {
        dialogType = toLoad;
    }
    
    public override void Show() {
        base.Show();
        
        // The watched flag is set on Show, so a cancelled dialog still counts as watched. Other
        // video types leave the title unchanged.
        switch (dialogType) {
        case VideoCanvasView.VideoType.HowToPlay1:
            GameOptions.Instance.HelpVideo1Watched = true;
            textTitle.Text = Localization.GetString(Localization.StringKey.UI_DialogVideo_Basics);
            break;
        case VideoCanvasView.VideoType.HowToPlay2:
            GameOptions.Instance.HelpVideo2Watched = true;
            textTitle.Text = Localization.GetString(Localization.StringKey.UI_DialogVideo_Map);
            break;
        case VideoCanvasView.VideoType.HowToPlay3:
            GameOptions.Instance.HelpVideo3Watched = true;
            textTitle.Text = Localization.GetString(Localization.StringKey.UI_DialogVideo_HUD);
            break;
        case VideoCanvasView.VideoType.HowToPlay4:
            GameOptions.Instance.HelpVideo4Watched = true;
            textTitle.Text = Localization.GetString(Localization.StringKey.UI_DialogVideo_Advanced);
            break;
        }
        
        buttonCancel.Text = Localization.GetString(Localization.StringKey.UI_DialogVideo_Cancel);
        buttonConfirm.Text = Localization.GetString(Localization.StringKey.UI_DialogVideo_Confirm);
    }
    
    public override void ConfirmDialog() {
        // The video starts before the base confirm handling runs.
        VideoCanvasView.Instance.PlayVideo(dialogType);
        base.ConfirmDialog();
    }
    
    public override void CancelDialog() {
        base.CancelDialog();
    }
}
