/*
 * Fills a spell deck with the twelve spell cards after the base InventoryDeck setup has run. Each
 * card gets a localized title and text, a fresh one-entry notification list, its ID, the Spell
 * type and a timing that says when it can be played. The notification is what takes effect when
 * the card is used, so the card's rules live in that notification type and its number.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpellItemDeck : InventoryDeck
{
	public SpellItemDeck ()
	{
		
	}
	
	public override void CreateDeck ()
	{
		// Runs the base setup first, then appends the spell cards to the inherited cards list.
		base.CreateDeck ();

		#region Spell Item Creation

        // These locals are reused for each card. The notifications list is replaced with a new one
        // every time, so no two cards share a list.
        string title;
        string text;
        List<GameNotification> notifications;
        InventoryItem item;

        title = Localization.GetString(Localization.StringKey.Item_Spell_BindMonster_Title);
        text = Localization.GetString(Localization.StringKey.Item_Spell_BindMonster_Text);
        notifications = new List<GameNotification>();
        // Bind Monster posts DefeatMonster with 1 and is usable only after a roll.
        notifications.Add(new GameNotification(GameNotification.GameNotificationType.DefeatMonster, 1));
        item = new InventoryItem(InventoryItem.InventoryID.Spell_BindMonster, InventoryItem.InventoryType.Spell, InventoryItem.InventoryTiming.PostRoll, title, text, notifications);
        cards.Add(item);
        
        title = Localization.GetString(Localization.StringKey.Item_Spell_CloudMemory_Title);
        text = Localization.GetString(Localization.StringKey.Item_Spell_CloudMemory_Text);
        notifications = new List<GameNotification>();
        // Cloud Memory posts SanityAnyFull with 1 and can be played at any time.
        notifications.Add(new GameNotification(GameNotification.GameNotificationType.SanityAnyFull, 1));
        item = new InventoryItem(InventoryItem.InventoryID.Spell_CloudMemory, InventoryItem.InventoryType.Spell, InventoryItem.InventoryTiming.Anytime, title, text, notifications);
        cards.Add(item);
		
        // Dread Curse reuses the shared SpellLock2 text and is the only spell here that posts
        // SpellLock with 2.
        title = Localization.GetString(Localization.StringKey.Item_Spell_DreadCurse_Title);
        text = Localization.GetString(Localization.StringKey.ItemEffect_SpellLock2_Text);
        notifications = new List<GameNotification>();
        notifications.Add(new GameNotification(GameNotification.GameNotificationType.SpellLock, 2));
        // PreAndPostRollAfterInitialRoll ties this card to the roll phases after the first roll,
        // as for the other SpellLock spells.
        item = new InventoryItem(InventoryItem.InventoryID.Spell_DreadCurseOfAzathoth, InventoryItem.InventoryType.Spell, InventoryItem.InventoryTiming.PreAndPostRollAfterInitialRoll, title, text, notifications);
        cards.Add(item);
		
        // Enchant Weapon is the first of six spells sharing the SpellLock1 text and a SpellLock 1
        // notification. They differ only by title and ID.
        title = Localization.GetString(Localization.StringKey.Item_Spell_EnchantWeapon_Title);
        text = Localization.GetString(Localization.StringKey.ItemEffect_SpellLock1_Text);
        notifications = new List<GameNotification>();
        notifications.Add(new GameNotification(GameNotification.GameNotificationType.SpellLock, 1));
        item = new InventoryItem(InventoryItem.InventoryID.Spell_EnchantWeapon, InventoryItem.InventoryType.Spell, InventoryItem.InventoryTiming.PreAndPostRollAfterInitialRoll, title, text, notifications);
        cards.Add(item);
		
        title = Localization.GetString(Localization.StringKey.Item_Spell_FindGate_Title);
        text = Localization.GetString(Localization.StringKey.Item_Spell_FindGate_Text);
        notifications = new List<GameNotification>();
        // Find Gate posts GateOpens with 1 and uses the Move timing, unlike every other card in
        // this deck.
        notifications.Add(new GameNotification(GameNotification.GameNotificationType.GateOpens, 1));
        item = new InventoryItem(InventoryItem.InventoryID.Spell_FindGate, InventoryItem.InventoryType.Spell, InventoryItem.InventoryTiming.Move, title, text, notifications);
        cards.Add(item);
		
        title = Localization.GetString(Localization.StringKey.Item_Spell_FleshWard_Title);
        text = Localization.GetString(Localization.StringKey.ItemEffect_SpellLock1_Text);
        notifications = new List<GameNotification>();
        notifications.Add(new GameNotification(GameNotification.GameNotificationType.SpellLock, 1));
        item = new InventoryItem(InventoryItem.InventoryID.Spell_FleshWard, InventoryItem.InventoryType.Spell, InventoryItem.InventoryTiming.PreAndPostRollAfterInitialRoll, title, text, notifications);
        cards.Add(item);
		
        title = Localization.GetString(Localization.StringKey.Item_Spell_Heal_Title);
        text = Localization.GetString(Localization.StringKey.Item_Spell_Heal_Text);
        notifications = new List<GameNotification>();
        // Heal posts StaminaAnyFull with 1 and, like Cloud Memory, is playable at any time.
        notifications.Add(new GameNotification(GameNotification.GameNotificationType.StaminaAnyFull, 1));
        item = new InventoryItem(InventoryItem.InventoryID.Spell_Heal, InventoryItem.InventoryType.Spell, InventoryItem.InventoryTiming.Anytime, title, text, notifications);
        cards.Add(item);
		
        // Mists of Releh follows the same SpellLock 1 pattern as Enchant Weapon and Flesh Ward.
        title = Localization.GetString(Localization.StringKey.Item_Spell_MistsOfReleh_Title);
        text = Localization.GetString(Localization.StringKey.ItemEffect_SpellLock1_Text);
        notifications = new List<GameNotification>();
        notifications.Add(new GameNotification(GameNotification.GameNotificationType.SpellLock, 1));
        item = new InventoryItem(InventoryItem.InventoryID.Spell_MistsOfReleh, InventoryItem.InventoryType.Spell, InventoryItem.InventoryTiming.PreAndPostRollAfterInitialRoll, title, text, notifications);
        cards.Add(item);
		
        // Red Sign of Shudde M'ell follows the same SpellLock 1 pattern.
        title = Localization.GetString(Localization.StringKey.Item_Spell_RedSignOfShuddeMell_Title);
        text = Localization.GetString(Localization.StringKey.ItemEffect_SpellLock1_Text);
        notifications = new List<GameNotification>();
        notifications.Add(new GameNotification(GameNotification.GameNotificationType.SpellLock, 1));
        item = new InventoryItem(InventoryItem.InventoryID.Spell_RedSignOfShuddeMell, InventoryItem.InventoryType.Spell, InventoryItem.InventoryTiming.PreAndPostRollAfterInitialRoll, title, text, notifications);
        cards.Add(item);
		
        // Shrivelling follows the same SpellLock 1 pattern.
        title = Localization.GetString(Localization.StringKey.Item_Spell_Shrivelling_Title);
        text = Localization.GetString(Localization.StringKey.ItemEffect_SpellLock1_Text);
        notifications = new List<GameNotification>();
        notifications.Add(new GameNotification(GameNotification.GameNotificationType.SpellLock, 1));
        item = new InventoryItem(InventoryItem.InventoryID.Spell_Shrivelling, InventoryItem.InventoryType.Spell, InventoryItem.InventoryTiming.PreAndPostRollAfterInitialRoll, title, text, notifications);
        cards.Add(item);
		
        // Voice of Ra has its own text and posts ResultToAny with 1, in the same roll phases as
        // the SpellLock spells.
        title = Localization.GetString(Localization.StringKey.Item_Spell_VoiceOfRa_Title);
        text = Localization.GetString(Localization.StringKey.Item_Spell_VoiceOfRa_Text);
        notifications = new List<GameNotification>();
        notifications.Add(new GameNotification(GameNotification.GameNotificationType.ResultToAny, 1));
        item = new InventoryItem(InventoryItem.InventoryID.Spell_VoiceOfRa, InventoryItem.InventoryType.Spell, InventoryItem.InventoryTiming.PreAndPostRollAfterInitialRoll, title, text, notifications);
        cards.Add(item);
		
        // Wither is the last SpellLock 1 card. Its title key is spelled Whither while its ID is
        // Spell_Wither.
        title = Localization.GetString(Localization.StringKey.Item_Spell_Whither_Title);
        text = Localization.GetString(Localization.StringKey.ItemEffect_SpellLock1_Text);
        notifications = new List<GameNotification>();
        notifications.Add(new GameNotification(GameNotification.GameNotificationType.SpellLock, 1));
        item = new InventoryItem(InventoryItem.InventoryID.Spell_Wither, InventoryItem.InventoryType.Spell, InventoryItem.InventoryTiming.PreAndPostRollAfterInitialRoll, title, text, notifications);
        cards.Add(item);
		#endregion
	}
}
