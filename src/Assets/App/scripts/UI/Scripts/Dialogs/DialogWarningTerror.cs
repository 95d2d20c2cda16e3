/*
 * After the base Show runs, fills the inherited title and this dialog's description with the
 * localized terror warning strings.
 */
using UnityEngine;

public class DialogWarningTerror : DialogBase
{
	public SpriteText textDescription;

	public override void Show()
	{
		base.Show();
		textTitle.Text = Localization.GetString(Localization.StringKey.UI_DialogWarningTerror_Title);
		textDescription.Text = Localization.GetString(Localization.StringKey.UI_DialogWarningTerror_Description);
	}
}
