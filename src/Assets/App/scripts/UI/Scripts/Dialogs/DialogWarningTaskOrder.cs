/*
 * Shows a warning about task order, setting its title and description from localization. It also
 * starts a white-to-red colour animation on the order image. Confirming ends that animation before
 * the base dialog handles the confirm.
 */
using UnityEngine;

public class DialogWarningTaskOrder : DialogBase
{
	public SpriteText textDescription;
	public PackedSprite imageOrder;
	
	private FadeSprite animOrder;
	private Color highlightColor = new Color(1.0f, 0.0f, 0.0f, 1.0f);
	private Color startColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	
	public override void Show()
	{
		base.Show();
		textTitle.Text = Localization.GetString(Localization.StringKey.UI_DialogWarningTaskOrder_Title);
		textDescription.Text = Localization.GetString(Localization.StringKey.UI_DialogWarningTaskOrder_Description);
		// The handle is kept so that ConfirmDialog can end the animation.
		animOrder = FadeSprite.Do(imageOrder, EZAnimation.ANIM_MODE.FromTo, startColor, highlightColor, EZAnimation.cubicInOut, -0.5f, 0.0f, null, null);
	}
	
	public override void ConfirmDialog()
	{
		animOrder.End();
		base.ConfirmDialog();
	}
}
