/*
 * Fills the unique-item deck: CreateDeck lets the base class fill cards first, then appends twelve
 * InventoryItem cards of type UniqueItem. Each card pairs a localized title and effect text with a
 * fresh list of GameNotification effects, and every effect carries the value 1. The seven cards
 * whose only effect is one red die share the ItemEffect_AddRed_Text string, while cards with other
 * or extra effects have their own text key. Three cards pass an InventoryTiming (PostRoll or
 * Anytime); the rest use the constructor that takes none.
 */
using System.Collections.Generic;

public class UniqueItemDeck : InventoryDeck {

  public override void CreateDeck () {
    // This runs first, so cards already holds whatever the base adds, and the unique items follow
    // it in the order of the Add calls below.
    base.CreateDeck();

    // This variable is reused for each card, and every card is added to cards right after it is
    // built, so reassigning it loses nothing.
    InventoryItem theInvent;

    string title = Localization.GetString(Localization.StringKey.Item_Unique_AlienStatue_Title);
    string text = Localization.GetString(Localization.StringKey.ItemEffect_AddRed_Text);
    // A new list is made for every card, so no two items are handed the same list object; reusing
    // one would let a later Add reach an earlier card's effects if the item keeps the reference.
    List<GameNotification> effects = new List<GameNotification>();
    effects.Add(new GameNotification(GameNotification.GameNotificationType.DieRed,1));
    // This is the constructor without an InventoryTiming argument, so the timing is whatever
    // InventoryItem gives when none is passed.
    theInvent = new InventoryItem(InventoryItem.InventoryID.Unique_AlienStatue, InventoryItem.InventoryType.UniqueItem, title, text, effects);
    cards.Add(theInvent);

    title = Localization.GetString(Localization.StringKey.Item_Unique_BlueWatcher_Title);
    text = Localization.GetString(Localization.StringKey.Item_Unique_BlueWatcher_Text);
    effects = new List<GameNotification>();
    effects.Add(new GameNotification(GameNotification.GameNotificationType.ResultToLore,1));
    // This card has PostRoll timing and a single ResultToLore effect, so it has its own text key
    // rather than the shared red-die text.
    theInvent = new InventoryItem(InventoryItem.InventoryID.Unique_BlueWatcherOfThePyramid, InventoryItem.InventoryType.UniqueItem, InventoryItem.InventoryTiming.PostRoll, title, text, effects);
    cards.Add(theInvent);

    title = Localization.GetString(Localization.StringKey.Item_Unique_BookOfDzyan_Title);
    text = Localization.GetString(Localization.StringKey.ItemEffect_AddRed_Text);
    effects = new List<GameNotification>();
    effects.Add(new GameNotification(GameNotification.GameNotificationType.DieRed,1));
    theInvent = new InventoryItem(InventoryItem.InventoryID.Unique_BookOfDzyan, InventoryItem.InventoryType.UniqueItem, title, text, effects);
    cards.Add(theInvent);

    title = Localization.GetString(Localization.StringKey.Item_Unique_CultesDesGoules_Title);
    text = Localization.GetString(Localization.StringKey.ItemEffect_AddRed_Text);
    effects = new List<GameNotification>();
    effects.Add(new GameNotification(GameNotification.GameNotificationType.DieRed,1));
    theInvent = new InventoryItem(InventoryItem.InventoryID.Unique_CultesDesGoules, InventoryItem.InventoryType.UniqueItem, title, text, effects);
    cards.Add(theInvent);

    title = Localization.GetString(Localization.StringKey.Item_Unique_FluteOfTheOuterGods_Title);
    text = Localization.GetString(Localization.StringKey.Item_Unique_FluteOfTheOuterGods_Text);
    effects = new List<GameNotification>();
    // Its only effect is DefeatMonster, and it is also timed PostRoll.
    effects.Add(new GameNotification(GameNotification.GameNotificationType.DefeatMonster,1));
    theInvent = new InventoryItem(InventoryItem.InventoryID.Unique_FluteOfTheOuterGods, InventoryItem.InventoryType.UniqueItem, InventoryItem.InventoryTiming.PostRoll, title, text, effects);
    cards.Add(theInvent);

    title = Localization.GetString(Localization.StringKey.Item_Unique_HealingStone_Title);
    text = Localization.GetString(Localization.StringKey.Item_Unique_HealingStone_Text);
    effects = new List<GameNotification>();
    // This card has two effects, sanity then stamina, and is timed Anytime rather than PostRoll.
    effects.Add(new GameNotification(GameNotification.GameNotificationType.SanityAnyFull,1));
    effects.Add(new GameNotification(GameNotification.GameNotificationType.StaminaAnyFull,1));
    theInvent = new InventoryItem(InventoryItem.InventoryID.Unique_HealingStone, InventoryItem.InventoryType.UniqueItem, InventoryItem.InventoryTiming.Anytime, title, text, effects);
    cards.Add(theInvent);

    title = Localization.GetString(Localization.StringKey.Item_Unique_LampOfAlhazred_Title);
    text = Localization.GetString(Localization.StringKey.ItemEffect_AddRed_Text);
    effects = new List<GameNotification>();
    effects.Add(new GameNotification(GameNotification.GameNotificationType.DieRed,1));
    theInvent = new InventoryItem(InventoryItem.InventoryID.Unique_LampOfAlhazred, InventoryItem.InventoryType.UniqueItem, title, text, effects);
    cards.Add(theInvent);

    title = Localization.GetString(Localization.StringKey.Item_Unique_NamelessCults_Title);
    text = Localization.GetString(Localization.StringKey.ItemEffect_AddRed_Text);
    effects = new List<GameNotification>();
    effects.Add(new GameNotification(GameNotification.GameNotificationType.DieRed,1));
    theInvent = new InventoryItem(InventoryItem.InventoryID.Unique_NamelessCults, InventoryItem.InventoryType.UniqueItem, title, text, effects);
    cards.Add(theInvent);

    title = Localization.GetString(Localization.StringKey.Item_Unique_Necronomicon_Title);
    text = Localization.GetString(Localization.StringKey.Item_Unique_Necronomicon_Text);
    effects = new List<GameNotification>();
    // The card gives a red die plus ClueCurrent, and the extra effect is why it uses its own text
    // key instead of the shared red-die text.
    effects.Add(new GameNotification(GameNotification.GameNotificationType.DieRed,1));
    effects.Add(new GameNotification(GameNotification.GameNotificationType.ClueCurrent,1));
    theInvent = new InventoryItem(InventoryItem.InventoryID.Unique_Necronomicon, InventoryItem.InventoryType.UniqueItem, title, text, effects);
    cards.Add(theInvent);

    title = Localization.GetString(Localization.StringKey.Item_Unique_RubyOfRlyeh_Title);
    text = Localization.GetString(Localization.StringKey.ItemEffect_AddRed_Text);
    effects = new List<GameNotification>();
    effects.Add(new GameNotification(GameNotification.GameNotificationType.DieRed,1));
    theInvent = new InventoryItem(InventoryItem.InventoryID.Unique_RubyOfRlyeh, InventoryItem.InventoryType.UniqueItem, title, text, effects);
    cards.Add(theInvent);

    title = Localization.GetString(Localization.StringKey.Item_Unique_SwordofGlory_Title);
    text = Localization.GetString(Localization.StringKey.ItemEffect_AddRedYellow_Text);
    effects = new List<GameNotification>();
    // Yellow is added before red, and the list keeps that order even though the text key names red
    // first.
    effects.Add(new GameNotification(GameNotification.GameNotificationType.DieYellow,1));
    effects.Add(new GameNotification(GameNotification.GameNotificationType.DieRed,1));
    theInvent = new InventoryItem(InventoryItem.InventoryID.Unique_SwordOfGlory, InventoryItem.InventoryType.UniqueItem, title, text, effects);
    cards.Add(theInvent);

    title = Localization.GetString(Localization.StringKey.Item_Unique_TheKingInYellow_Title);
    text = Localization.GetString(Localization.StringKey.ItemEffect_AddRed_Text);
    effects = new List<GameNotification>();
    effects.Add(new GameNotification(GameNotification.GameNotificationType.DieRed,1));
    // This is the last of the twelve cards.
    theInvent = new InventoryItem(InventoryItem.InventoryID.Unique_TheKingInYellow, InventoryItem.InventoryType.UniqueItem, title, text, effects);
    cards.Add(theInvent);
  }
}
