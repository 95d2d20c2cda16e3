/*
 * Draws one task icon, made of a border, the icon itself, a count badge and a lightning overlay,
 * from either a game notification or a roll requirement. Both LoadModel overloads make the parts
 * visible, choose the border from isMonster, play an icon animation picked by the model's type,
 * and decide whether the count badge stays shown. SetCompleted and SetEnabled recolour the parts
 * after loading. SetScale resizes them from fixed base sizes. Only the notification overload
 * stores its model for the Model property.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TaskIconView : MonoBehaviour {
	
	// Inspector
	public PackedSprite imageNumberBorder;
	public SpriteText textCount;
	public PackedSprite imageIcon;
	public PackedSprite imageBorder;
	public PackedSprite imageLightning;
	// Private
	private GameNotification modelObject;
	/// <summary>
	/// These are base sizes at scale 1; SetScale multiplies each by scalePer.
	/// </summary>
	private float kBorderSize = 2f;
	private float kIconSize = 1.8f;
	private float kQtyBorderSize = 1.2f;
	private float kQtyTextSize = 0.8f;
	private List<EZAnimation> curAnimations = new List<EZAnimation>();
	
	#region Public Interface & Member Variables
	public GameNotification Model
	{
		get{
			return modelObject;
		}
	}
	
	/// <summary>
	/// Green tint that SetCompleted applies to the icon of a finished task.
	/// </summary>
	private static Color kCompleteColor = new Color(0f, 0.75f, 0f, 1f);
	
	// Construct the View from a model
	public void LoadModel(bool isMonster, GameNotification toLoad)
	{
		// Bring the view to the area where it belongs
		// Check the model, each model type will need a certain clip played at the speed that we need
		// As well as a Bounding Box color as this is different from Skills
		// Fill in the Task Object with the right Icon
		Visible(true);
		LoadBorder (isMonster);
		bool needsText = false;
		switch(toLoad.ID)
		{
			case GameNotification.GameNotificationType.ClockAdvance:
				imageIcon.PlayAnim("Clock");
				break;
			case GameNotification.GameNotificationType.SanityCurrent:
				imageIcon.PlayAnim("Sanity");
				needsText = true;
				break;
			case GameNotification.GameNotificationType.StaminaCurrent:
				imageIcon.PlayAnim("Stamina");
				needsText = true;
				break;
			case GameNotification.GameNotificationType.UniqueItemCurrent:
				imageIcon.PlayAnim("UniqueItem");
				break;
			// Get a Die?
			case GameNotification.GameNotificationType.DieRed:
				imageIcon.PlayAnim("LockRed");
				break;
			case GameNotification.GameNotificationType.DieYellow:
				imageIcon.PlayAnim("LockYellow");
				break;
			case GameNotification.GameNotificationType.DieGreen:
				imageIcon.PlayAnim("LockGreen");
				break;
			case GameNotification.GameNotificationType.ClueCurrent:
				imageIcon.PlayAnim("Clue");
				break;
			default:
				Debug.LogWarning ("TaskIconView - Unable to find conversion of task result: "+toLoad.ID+" to icon");
				break;	
		}
		// Count
		modelObject = toLoad;
		
		// Move the checkbox
		Vector3 tempPos = transform.parent.localPosition;
		// Normalising turns the parent's offset into a unit direction, which places the badge one
		// unit from this icon toward that offset. The z is then replaced by the summed depths. For
		// example, a parent at (3,4,0) with this object at z -1 puts the badge at (0.6,0.8,-1).
		tempPos.Normalize();
		tempPos.z = transform.parent.localPosition.z + transform.localPosition.z;
		imageNumberBorder.gameObject.transform.localPosition = tempPos;
		// Lightning starts hidden on each load; only SetCompleted(true) shows it.
		imageLightning.Hide(true);
		// Sanity and stamina always show their count. Other types show a count only when |Data| >
		// 1, so Data -3 shows "-3" while Data 1 hides the badge.
		if((needsText || Mathf.Abs(toLoad.Data) > 1))
		{
			imageNumberBorder.Hide(false);
			textCount.Text = toLoad.Data.ToString();
		}else{
			imageNumberBorder.Hide(true);
			textCount.Text = string.Empty;
		}
	}
	
	/// <summary>
	/// When isAnimated is true, this only stops running animations and leaves sizes unchanged.
	/// Otherwise every part is resized at once: scalePer 0.5 gives border 1, icon 0.9, badge 0.6
	/// and text 0.4.
	/// </summary>
	public void SetScale(float scalePer, bool isAnimated, float animDuration)
	{
		if(isAnimated)
		{
			while(curAnimations.Count > 0){
				List<EZAnimation> tempList = new List<EZAnimation>(curAnimations);
				foreach(EZAnimation cur in tempList){
					cur.Stop();
				}
				tempList.Clear();
			}
			curAnimations.Clear();
		}else{
			imageBorder.SetSize(kBorderSize*scalePer, kBorderSize*scalePer);
			imageIcon.SetSize(kIconSize*scalePer, kIconSize*scalePer);
			imageNumberBorder.SetSize(kQtyBorderSize*scalePer, kQtyBorderSize*scalePer);
			textCount.SetCharacterSize(kQtyTextSize*scalePer);
		}
	}
	
	// Update the view to disply info about a RollRequirement
	public void LoadModel(bool isMonster, RollRequirement toLoad)
	{
		// Fill in the Task Object with the right Icon
		Visible(true);
		LoadBorder(isMonster);
		switch(toLoad.roll)
		{
			case RollRequirement.RollType.Investigation:
				imageIcon.PlayAnim("Investigation");
				break;
			case RollRequirement.RollType.Lore:
				imageIcon.PlayAnim("Lore");
				break;
			case RollRequirement.RollType.Peril:
				imageIcon.PlayAnim("Peril");
				break;
			case RollRequirement.RollType.PerilOrLore:
				imageIcon.PlayAnim("PerilLore");
				break;
			case RollRequirement.RollType.Terror:
				imageIcon.PlayAnim("Terror");
				break;
			case RollRequirement.RollType.TerrorOrLore:
				imageIcon.PlayAnim("TerrorLore");
				break;
			case RollRequirement.RollType.PerilOrTerror:
				imageIcon.PlayAnim("TerrorPeril");
				break;
			default:
				Debug.LogWarning("TaskView.ConvertRollRequirementToIcon - Unable to find conversion of roll requirement "+toLoad.roll+" to icon animation state");
				break;	
		}
		// Update the text
		if(toLoad.qty < 0)
		{
			// A negative required quantity is shown as "X" instead of a number.
			imageNumberBorder.Hide(false);
			textCount.Text = "X";
		}else if(toLoad.qty == 1 && toLoad.roll != RollRequirement.RollType.Investigation)
		{
			// A single roll hides the badge, except Investigation, which always shows its number.
			// So Lore with qty 1 has no badge, while Investigation with qty 1 shows "1".
			imageNumberBorder.Hide(true);
			textCount.Text = string.Empty;
		}else{
			imageNumberBorder.Hide(false);
			textCount.Text = toLoad.qty.ToString();
		}
		// The badge is moved only when it will be seen, using the same normalised offset as the
		// notification overload.
		if(!imageNumberBorder.IsHidden()){
			imageLightning.Hide(true);
			Vector3 tempPos = transform.parent.localPosition;
			tempPos.Normalize();
			tempPos.z = transform.parent.localPosition.z + transform.localPosition.z;
			imageNumberBorder.gameObject.transform.localPosition = tempPos;
		}
	}
	
	/// <summary>
	/// Showing leaves the lightning as it was; hiding also hides the lightning.
	/// </summary>
	public void Visible(bool isVisible)
	{
		if(isVisible){
			imageIcon.Hide(false);
			textCount.Hide(false);
			imageBorder.Hide(false);
			imageNumberBorder.Hide(false);
		}else{
			imageIcon.Hide(true);
			textCount.Hide(true);
			imageBorder.Hide(true);
			imageNumberBorder.Hide(true);
			imageLightning.Hide(true);
		}
	}
	
	/// <summary>
	/// With animation, the icon fades over 0.2 s to the complete or enabled colour; without it, the
	/// colour is set at once. Completing clears the count text and does not refill it on
	/// un-completing. Completing also shows the lightning and plays it from frame 0.
	/// </summary>
	public void SetCompleted(bool isCompleted, bool withAnimation)
	{
		if(withAnimation){
			if(isCompleted){
				// fade quick
				FadeSprite.Do(imageIcon, EZAnimation.ANIM_MODE.To, kCompleteColor, EZAnimation.linear, 0.2f, 0f, null, null);
				textCount.Text = string.Empty;
			}else{
				FadeSprite.Do(imageIcon, EZAnimation.ANIM_MODE.To, GameController.kEnabledColor, EZAnimation.linear, 0.2f, 0f, null, null);
			}
		}else{
			if (isCompleted){
				imageIcon.SetColor(kCompleteColor);
				textCount.Text = string.Empty;
			}else{
				imageIcon.SetColor(GameController.kEnabledColor);
			}
		}
		if(isCompleted){
			imageLightning.Hide(false);
			imageLightning.PlayAnim(0);
		}else{
			imageLightning.StopAnim();
			imageLightning.Hide(true);
		}
	}
	
	/// <summary>
	/// Tints the icon, border, badge and text; the lightning keeps its own colour.
	/// </summary>
	public void SetEnabled(bool isEnabled)
	{
		if (isEnabled){
			imageIcon.SetColor(GameController.kEnabledColor);
			imageBorder.SetColor(GameController.kEnabledColor);
			imageNumberBorder.SetColor(GameController.kEnabledColor);
			textCount.SetColor(GameController.kEnabledColor);
		}else{
			imageIcon.SetColor(GameController.kDisableColor);
			imageBorder.SetColor(GameController.kDisableColor);
			imageNumberBorder.SetColor(GameController.kDisableColor);
			textCount.SetColor(GameController.kDisableColor);
		}
	}
	#endregion
	
	#region Protected Members
	/// <summary>
	/// A monster task gets the "Monster" border animation; any other task gets "Location".
	/// </summary>
	protected void LoadBorder(bool isMonster)
	{
		if(isMonster)
		{
			// play monster border anim which is setting up a list of single sprites
			imageBorder.PlayAnim("Monster");
		}else{
			imageBorder.PlayAnim("Location");
		}
	}
	#endregion
}
