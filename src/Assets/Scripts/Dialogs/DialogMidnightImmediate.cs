using UnityEngine;
using System.Collections.Generic;

public class DialogMidnightImmediate : DialogBase
{
	public List< SpriteText > textQtys;
	public List<QuickIconView> images;
	protected MythosCard sourceCard;

	public delegate void DialogDoneDelegate ();

	protected List<GameNotification> pendingNotifications =  new List<GameNotification>();
	protected List<Monster> pendingMonsters = new  List<Monster>();

	public event DialogDoneDelegate Done;

	/// <summary>
	/// Every slot is blanked first because Show only fills as many slots as there are
	/// notifications.
	/// </summary>
	public void LoadNotifications(List<GameNotification> notifications, MythosCard source)
	{
		foreach (var curText in this.textQtys)
		{
			curText.Text = string.Empty;
		}
		foreach (var curImg in this.images)
		{
			curImg.Visible (false);
		}

		pendingNotifications.Clear();
		this.pendingNotifications = notifications;

		// Monsters are drawn in Show, so clearing here keeps a reload from placing monsters drawn
		// for earlier data.
		pendingMonsters.Clear();

		sourceCard = source;
	}

	// When this dialog Confirms, we will send the notifications off to the game manager for implementation
	public override void ConfirmDialog ()
	{
		// Show must have run before this, since it is what draws and queues these monsters.
		foreach (var curMonster in this.pendingMonsters)
		{
			GameModel.Instance.PlaceNewMonster(curMonster);
		}

		GameNotificationProcessor nProc = GameNotificationProcessor.Instance;
		foreach (var curNoti in this.pendingNotifications)
		{
			// Monster entries are skipped because the monster Show drew for them was already
			// placed above.
			if (curNoti.ID == GameNotification.GameNotificationType.Monster)
			{
				continue;
			}

			nProc.PostNotification(curNoti, this.sourceCard);
		}

		if (this.Done != null)
		{
			Done ();
		}

		base.ConfirmDialog();
	}

	public override void Show ()
	{
		base.Show();
		// Hides cancel, so the player is left with confirm as the way out.
		this.buttonCancel.gameObject.SetActiveRecursively(false);

		this.textTitle.Text = Localization.GetString(Localization.StringKey.UI_MythosImmediateDialog_Title);

		GameModel model =  GameModel.Instance;
		int ndx = 0;
		// Each notification takes the next slot, so there must be no more notifications than
		// entries in textQtys and images.
		foreach (var curNoti in this.pendingNotifications)
		{
			// Monster image exceptions
			if (curNoti.ID == GameNotification.GameNotificationType.Monster)
			{
				// From the monster sheet, place a new monster token on top of the monster track
				Monster curMonsterObj = model.MonsterGetNewRandom();

				// A monster has no quantity, so its slot text stays blank.
				this.textQtys[ndx].Text = string.Empty;
				this.images[ndx].Visible(true);
				this.images[ndx].LoadIcon(curMonsterObj);

				this.pendingMonsters.Add(curMonsterObj);
			}
			else
			{
				// Toss value into one of our entries, load the icon.
				this.textQtys[ndx].Text = curNoti.Data.ToString();

				this.images[ndx].Visible(true);
				this.images[ndx].LoadIcon(curNoti.ID);
			}
			
			ndx++;
		}

		// Make any left empty
		while (ndx < this.images.Count)
		{
			this.images[ndx].Visible(false);
			this.textQtys[ndx++].Text = string.Empty;
		}
	}

	#region MemberVariables
	#endregion
	 
	#region Methods
	#endregion
	 
}
