/*
 * Fills the common-item deck with a fixed set of twelve inventory cards when CreateDeck runs.
 * Every card is built the same way. A localized title and effect text are looked up, a new list of
 * GameNotification effects is filled, and an InventoryItem is made with the card's ID and the
 * CommonItem type. The card is then appended to the inherited cards list. Nine cards use the
 * constructor without a timing argument, while Food and Whiskey are marked Anytime and Shotgun
 * PostRoll. Every card except the Tommy Gun carries a single effect with value 1.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CommonItemDeck : InventoryDeck {

  public CommonItemDeck() {
  }
        
  /// <summary>
  /// The base setup runs first, and then the cards below are appended in the order the blocks
  /// appear, so that order is the order of the cards list.
  /// </summary>
  public override void CreateDeck () {
    base.CreateDeck();

    // theInvent, title, text and effects are scratch variables shared by every card, and each
    // block overwrites all four before using them.
    InventoryItem theInvent;

    String title = Localization.GetString(Localization.StringKey.Item_Common_38Revolver_Title);
    String text = Localization.GetString(Localization.StringKey.ItemEffect_AddYellow_Text);
    // A new list is made for each card rather than clearing and reusing one, so no two
    // InventoryItems are handed the same list instance.
    List<GameNotification> effects = new List<GameNotification>();
    // A yellow die notification with a positive value is the case that DicePoolManager's yellow
    // listener treats as a request to add the yellow die; a negative value there would lock one
    // instead.
    effects.Add(new GameNotification(GameNotification.GameNotificationType.DieYellow,1));
    theInvent = new InventoryItem(InventoryItem.InventoryID.Common_38Revolver, InventoryItem.InventoryType.CommonItem, title, text, effects);
    cards.Add(theInvent);

    title = Localization.GetString(Localization.StringKey.Item_Common_45Automatic_Title);
    text = Localization.GetString(Localization.StringKey.ItemEffect_AddYellow_Text);
    effects = new List<GameNotification>();
    effects.Add(new GameNotification(GameNotification.GameNotificationType.DieYellow,1));
    theInvent = new InventoryItem(InventoryItem.InventoryID.Common_45Automatic, InventoryItem.InventoryType.CommonItem, title, text, effects);
    cards.Add(theInvent);

    title = Localization.GetString(Localization.StringKey.Item_Common_Axe_Title);
    text = Localization.GetString(Localization.StringKey.ItemEffect_AddYellow_Text);
    effects = new List<GameNotification>();
    effects.Add(new GameNotification(GameNotification.GameNotificationType.DieYellow,1));
    theInvent = new InventoryItem(InventoryItem.InventoryID.Common_Axe, InventoryItem.InventoryType.CommonItem, title, text, effects);
    cards.Add(theInvent);

    title = Localization.GetString(Localization.StringKey.Item_Common_Dynamite_Title);
    // Dynamite's effect targets the red die, so it uses the red-die text key rather than the
    // yellow one shared by most cards.
    text = Localization.GetString(Localization.StringKey.ItemEffect_AddRed_Text);
    effects = new List<GameNotification>();
    effects.Add(new GameNotification(GameNotification.GameNotificationType.DieRed,1));
    theInvent = new InventoryItem(InventoryItem.InventoryID.Common_Dynamite, InventoryItem.InventoryType.CommonItem, title, text, effects);
    cards.Add(theInvent);

    title = Localization.GetString(Localization.StringKey.Item_Common_Food_Title);
    // Food, Shotgun and Whiskey have text keys of their own because their effects are not die
    // additions.
    text = Localization.GetString(Localization.StringKey.Item_Common_Food_Text);
    effects = new List<GameNotification>();
    effects.Add(new GameNotification(GameNotification.GameNotificationType.StaminaCurrent,1));
    // Passing a timing selects the other InventoryItem constructor; Food is usable Anytime, as is
    // Whiskey.
    theInvent = new InventoryItem(InventoryItem.InventoryID.Common_Food, InventoryItem.InventoryType.CommonItem, InventoryItem.InventoryTiming.Anytime, title, text, effects);
    cards.Add(theInvent);

    title = Localization.GetString(Localization.StringKey.Item_Common_OldJournal_Title);
    text = Localization.GetString(Localization.StringKey.ItemEffect_AddYellow_Text);
    effects = new List<GameNotification>();
    effects.Add(new GameNotification(GameNotification.GameNotificationType.DieYellow,1));
    theInvent = new InventoryItem(InventoryItem.InventoryID.Common_OldJournal, InventoryItem.InventoryType.CommonItem, title, text, effects);
    cards.Add(theInvent);

    title = Localization.GetString(Localization.StringKey.Item_Common_Knife_Title);
    text = Localization.GetString(Localization.StringKey.ItemEffect_AddYellow_Text);
    effects = new List<GameNotification>();
    effects.Add(new GameNotification(GameNotification.GameNotificationType.DieYellow,1));
    theInvent = new InventoryItem(InventoryItem.InventoryID.Common_Knife, InventoryItem.InventoryType.CommonItem, title, text, effects);
    cards.Add(theInvent);

    title = Localization.GetString(Localization.StringKey.Item_Common_Lantern_Title);
    text = Localization.GetString(Localization.StringKey.ItemEffect_AddYellow_Text);
    effects = new List<GameNotification>();
    effects.Add(new GameNotification(GameNotification.GameNotificationType.DieYellow,1));
    theInvent = new InventoryItem(InventoryItem.InventoryID.Common_Lantern, InventoryItem.InventoryType.CommonItem, title, text, effects);
    cards.Add(theInvent);

    title = Localization.GetString(Localization.StringKey.Item_Common_CigaretteCase_Title);
    text = Localization.GetString(Localization.StringKey.ItemEffect_AddYellow_Text);
    effects = new List<GameNotification>();
    effects.Add(new GameNotification(GameNotification.GameNotificationType.DieYellow,1));
    // The title key says CigaretteCase, but lookups by ID must use Common_LuckyCigarette.
    theInvent = new InventoryItem(InventoryItem.InventoryID.Common_LuckyCigarette, InventoryItem.InventoryType.CommonItem, title, text, effects);
    cards.Add(theInvent);

    title = Localization.GetString(Localization.StringKey.Item_Common_Shotgun_Title);
    text = Localization.GetString(Localization.StringKey.Item_Common_Shotgun_Text);
    effects = new List<GameNotification>();
    // Unlike the die cards, this effect is a ResultToPeril notification, and the card gets
    // PostRoll timing.
    effects.Add(new GameNotification(GameNotification.GameNotificationType.ResultToPeril,1));
    theInvent = new InventoryItem(InventoryItem.InventoryID.Common_Shotgun, InventoryItem.InventoryType.CommonItem, InventoryItem.InventoryTiming.PostRoll, title, text, effects);
    cards.Add(theInvent);

    title = Localization.GetString(Localization.StringKey.Item_Common_TommyGun_Title);
    // One combined text key describes both dice this card adds.
    text = Localization.GetString(Localization.StringKey.ItemEffect_AddRedYellow_Text);
    effects = new List<GameNotification>();
    // This is the only card with two effects in its list, with yellow placed before red.
    effects.Add(new GameNotification(GameNotification.GameNotificationType.DieYellow,1));
    effects.Add(new GameNotification(GameNotification.GameNotificationType.DieRed,1));
    theInvent = new InventoryItem(InventoryItem.InventoryID.Common_TommyGun, InventoryItem.InventoryType.CommonItem, title, text, effects);
    cards.Add(theInvent);

    title = Localization.GetString(Localization.StringKey.Item_Common_Whiskey_Title);
    text = Localization.GetString(Localization.StringKey.Item_Common_Whiskey_Text);
    effects = new List<GameNotification>();
    // Whiskey mirrors Food but raises current sanity instead of current stamina.
    effects.Add(new GameNotification(GameNotification.GameNotificationType.SanityCurrent,1));
    theInvent = new InventoryItem(InventoryItem.InventoryID.Common_Whiskey, InventoryItem.InventoryType.CommonItem, InventoryItem.InventoryTiming.Anytime, title, text, effects);
    cards.Add(theInvent);
  }
}
