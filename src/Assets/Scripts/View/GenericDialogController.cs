/// <summary>
/// Two warning dialogs that, after the base Show, fill their title and description with fixed
/// localized strings: one for the single-task warning and one for the assist warning.
/// </summary>
public class DialogWarning1Task : DialogBase
{
    public SpriteText textDescription;
    
    public override void Show() {
        base.Show();
        textTitle.Text = Localization.GetString(Localization.StringKey.UI_DialogWarning1Task_Title);
        textDescription.Text = Localization.GetString(Localization.StringKey.UI_DialogWarning1Task_Description);
    }
}


/// <summary>
/// Same pattern as above, using the assist warning keys.
/// </summary>
public class DialogWarningAssist : DialogBase
{
    public SpriteText textDescription;
    
    public override void Show() {
        base.Show();
        textTitle.Text = Localization.GetString(Localization.StringKey.UI_DialogWarningAssist_Title);
        textDescription.Text = Localization.GetString(Localization.StringKey.UI_DialogWarningAssist_Description);
    }
    
}
