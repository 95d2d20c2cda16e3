/*
 * After the base Show runs, fills the inherited title and this dialog's description with the
 * localized vortex warning strings.
 */
using UnityEngine;

public class DialogWarningVortex : DialogBase
{
	public SpriteText textDescription;

	public override void Show()
	{
		base.Show();
		textTitle.Text = Localization.GetString(Localization.StringKey.UI_DialogWarningVortex_Title);
		textDescription.Text = Localization.GetString(Localization.StringKey.UI_DialogWarningVortex_Description);
	}
}
