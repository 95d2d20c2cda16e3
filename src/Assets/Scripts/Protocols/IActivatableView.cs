/*
 * Callback contracts that dialogs use to reach the object that opened them: exposing dice,
 * rerolling chosen dice, reporting a stamina or sanity choice, and completing a task with an item.
 */
using System.Collections.Generic;


public interface IActivatableViewController
{
	void SetActive(bool isActive);
}
public interface IDialogDieParent
{
	DiceView Dice{get;}
}
public interface IDialogRerollParent:IDialogDieParent
{
	void ReRollDice(List<Die> toReroll);
}
public interface IDialogSelectSanityStaminaParent
{
	void DialogSelectedStaminaSanity(DialogSelectSanityOrStamina.ResultType type);
}
public interface IDialogMonsterParent
{
	void CompleteTaskWithInventory(Task completedTask,InventoryItem itemUsed);
}
