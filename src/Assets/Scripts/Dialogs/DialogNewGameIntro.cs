/// <summary>
/// Introduction dialog for a new game: after the base Show, it fills the title and description with
/// their localized strings.
/// </summary>
public class DialogNewGameIntro : DialogBase
{
	public SpriteText textDescription;

	#region Methods

	public override void Show ()
	{
		base.Show();

		this.textTitle.Text = Localization.GetString(Localization.StringKey.UI_DialogNewGame_Title);
		this.textDescription.Text = Localization.GetString(Localization.StringKey.UI_DialogNewGame_Description);

	}

	#endregion

}
