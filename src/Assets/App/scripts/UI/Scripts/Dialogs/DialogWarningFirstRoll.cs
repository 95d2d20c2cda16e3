/*
 * After the base Show runs, sets the title and description from the roll-first warning
 * localization keys, replacing any earlier text.
 */
using UnityEngine;

public class DialogWarningFirstRoll : DialogBase
{
	public SpriteText textDescription;

	public override void Show()
	{
		base.Show();
		textTitle.Text = Localization.GetString(Localization.StringKey.UI_DialogWarningRollFirst_Title);
		textDescription.Text = Localization.GetString(Localization.StringKey.UI_DialogWarningRollFirst_Description);
	}
}
