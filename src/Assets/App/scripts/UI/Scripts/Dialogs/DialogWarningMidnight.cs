/*
 * After the base Show runs, sets the title and description from the midnight warning localization
 * keys, replacing any earlier text.
 */
using UnityEngine;

public class DialogWarningMidnight : DialogBase
{
	public SpriteText textDescription;

	public override void Show()
	{
		base.Show();
		textTitle.Text = Localization.GetString(Localization.StringKey.UI_DialogWarningMidnight_Title);
		textDescription.Text = Localization.GetString(Localization.StringKey.UI_DialogWarningMidnight_Description);
	}
}
