/*
 * After the base Show runs, fills the inherited title and this dialog's description with the
 * localized die-lock warning strings.
 */
using UnityEngine;

public class DialogWarningDieLock : DialogBase
{
	public SpriteText textDescription;

	public override void Show()
	{
		base.Show();
		textTitle.Text = Localization.GetString(Localization.StringKey.UI_DialogWarningDieLock_Title);
		textDescription.Text = Localization.GetString(Localization.StringKey.UI_DialogWarningDieLock_Description);
	}
}
