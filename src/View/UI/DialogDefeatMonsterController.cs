/*
 * Lets the player choose which monster at the active location an inventory item defeats. LoadModel
 * must run before Show to supply the item and the parent that receives the result. Show collects
 * Monster tasks that are not pending completion, shows and loads a radio button for each of the
 * first two, and keeps Confirm hidden until a choice is made. ConfirmDialog passes the chosen
 * monster and the item to the parent.
 */
using UnityEngine;
using System.Collections.Generic;

public class DialogDefeatMonsterController : DialogBase {
	
	public OriginDialogIconView			originSourceIcon;
	public SpriteText					textDescription;
	public UIRadioBtn					radioMonster1;
	public TaskView						taskMonster1;
	public UIRadioBtn					radioMonster2;
	public TaskView						taskMonster2;
	
	protected InventoryItem				itemToUse;
	protected IDialogMonsterParent 		parentDefeatMonsterVC;
	
	protected Vector3					monster1Position = new Vector3(-3.5f, 0.8f, -0.1f);
	protected Vector3					monster2Position = new Vector3(3.5f, 0.8f, -0.1f);
	
	protected List<Monster>				monsters = new List<Monster>();
	
	public void LoadModel(InventoryItem toUse, IDialogMonsterParent newParentVC)
	{
		itemToUse = toUse;
		parentDefeatMonsterVC = newParentVC;
	}
	
	public override void Show()
	{
		base.Show();
		
		originSourceIcon.LoadInventoryItem(itemToUse);
		textTitle.Text = itemToUse.Name;
		textDescription.Text = Localization.GetString(Localization.StringKey.UI_DialogSelectMonster_Description);
		
		// get the monsters in the current location
		List<Task> tasks = GameModel.Instance.ActiveLocation.Tasks;
		monsters.Clear();
		foreach (Task curTask in tasks)
		{
			if (curTask.IsPendingComplete) continue;
			// Keeps the order of the location's task list; a third or later monster is collected
			// but gets no radio button.
			if (curTask is Monster) monsters.Add((Monster)curTask);
		}
		
		radioMonster1.Value = false;
		radioMonster2.Value = false;
		
		// Confirm stays hidden until OptionSelected runs, either from a radio press or from the
		// preselection below.
		buttonConfirm.gameObject.SetActiveRecursively(false);
		SetupMonsterImages(monsters.Count);
		
		if (monsters.Count >= 1)
		{
			radioMonster1.gameObject.SetActiveRecursively(true);
			taskMonster1.LoadModel(monsters[0], -1, Location.LocationID.Empty, -1);
		}
		if (monsters.Count >= 2)
		{
			radioMonster2.gameObject.SetActiveRecursively(true);
			taskMonster2.LoadModel(monsters[1], -1, Location.LocationID.Empty, -1);
		}
		else
		{
			// With fewer than two monsters, the first radio is preselected, Confirm is shown and
			// the second radio is hidden.
			radioMonster1.Value = true;
			OptionSelected();
			radioMonster2.gameObject.SetActiveRecursively(false);
		}
	}
	
	public void OptionSelected()
	{
		buttonConfirm.gameObject.SetActiveRecursively(true);
		AudioManager.Instance.PlaySFx(AudioManager.Instance.dialogGenericSelectionMade);
	}
	
	public override void ConfirmDialog ()
	{
		base.ConfirmDialog();
		Monster monsterDefeated = GetSelectedMonster();
		
		parentDefeatMonsterVC.CompleteTaskWithInventory(monsterDefeated, itemToUse);
	}
	
	protected Monster GetSelectedMonster()
	{
		if (radioMonster1.Value)
		{
			return monsters[0];
		}
		if (radioMonster2.Value)
		{
			return monsters[1];
		}
		// Returns null when neither radio button is set.
		return null;
	}
	
	protected void SetupMonsterImages(int numMonsters)
	{
		if (numMonsters == 1)
		{
			// Centres a lone monster: xDist is (3.5 - (-3.5)) / 2 = 3.5, so x becomes -3.5 + 3.5 =
			// 0.
			float xDist = (monster2Position.x - monster1Position.x)/2f;
			radioMonster1.transform.localPosition = new Vector3(monster1Position.x + xDist, monster1Position.y, monster1Position.z);
		}
		else
		{
			// Zero monsters also take this branch and get the two-slot layout.
			radioMonster1.transform.localPosition = monster1Position;
			radioMonster2.transform.localPosition = monster2Position;
		}
	}
}
