/*
 * Builds and manages a deck of mythos cards. The constructor fills a list with 22 cards and
 * shuffles it. Callers then draw from the front, look at the front without removing it, and put
 * cards back at the end. Two more cards are built alongside the deck but never placed in the list:
 * one with three Doom notifications and one with none, both exposed through properties. ReturnCard
 * ignores the card with no notifications, so passing it back leaves the deck unchanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class MythosDeck
{
    /// <summary>
    /// Has the same title and texts as the Doom3 cards but is its own instance outside the list, so
    /// drawing never yields this object.
    /// </summary>
    protected MythosCard threeDoomMythos;

    public MythosCard ThreeDoomMythos {
        get {return threeDoomMythos;}
    }

    /// <summary>
    /// Has an empty title and no notifications, and ReturnCard drops it, so it never enters the
    /// list.
    /// </summary>
    protected MythosCard emptyMythos;

    public MythosCard EmptyMythosCard {
        get {return emptyMythos;}
    }

    /// <summary>
    /// Index 0 is the top of the deck. ShuffleDeck swaps this field for a new list object, so never
    /// hold on to the old reference.
    /// </summary>
    private List<MythosCard> cards = new List<MythosCard>();
    
    /// <summary>
    /// The build must come first, because shuffling an empty list leaves it empty.
    /// </summary>
    public MythosDeck ()
    {
        CreateMythosDeck();
        ShuffleDeck();
    }

    /// <summary>
    /// The top card is removed and handed out. On an empty deck the List indexer throws
    /// ArgumentOutOfRangeException, so callers must make sure cards remain.
    /// </summary>
    public MythosCard DrawCard()
    {
        MythosCard toReturn = cards[0];
        // Remove searches from the front, so it takes out this very slot at index 0 even if a
        // later card compares equal.
        cards.Remove(toReturn);
        return toReturn;
    }

    /// <summary>
    /// Has the same non-empty precondition as DrawCard but leaves the deck unchanged.
    /// </summary>
    public MythosCard PeekNextCard()
    {
        return cards[0];
    }

    /// <summary>
    /// The card is appended to the end, so it comes up again only after every card now in the deck,
    /// unless the deck is shuffled first. Nothing checks for duplicates, so returning the same card
    /// twice adds it twice.
    /// </summary>
    public void ReturnCard(MythosCard toReturn)
    {
        // The comparison uses ==, so only the emptyMythos object itself is skipped. The two
        // untitled warning cards built with the same texts are separate instances and are still
        // accepted.
        if (toReturn == emptyMythos)
            return;

        cards.Add(toReturn);
    }

    /// <summary>
    /// Cards move one at a time into a new list, each picked at random among those left.
    /// Random.Range with ints excludes its upper bound, so j stays within 0..Count-1. For example,
    /// 3 cards give 3×2×1 = 6 possible orders, each equally likely.
    /// </summary>
    public void ShuffleDeck()
    {
        List<MythosCard> newList = new List<MythosCard>();
        while (cards.Count > 0) {
            int j = UnityEngine.Random.Range(0, cards.Count);
            newList.Add(cards[j]);
            cards.RemoveAt(j);
        }
        // The old list is empty by now, so the field simply takes the rebuilt one.
        cards = newList;
    }
    
    /// <summary>
    /// Adds 2 + 5 + 5 + 5 + 2 + 2 + 1 = 22 cards to the list, then builds threeDoomMythos and
    /// emptyMythos apart from it. Every card gets its own fresh notes list, and every resolveNotes
    /// list is left empty.
    /// </summary>
    protected void CreateMythosDeck() 
    {
        MythosCard temp;
        string title;
        string text;
        string effectTitle;
        string effectText;
        
        List<GameNotification> notes;
        List<GameNotification> resolveNotes;
        MythosEffect effect;
        
        // Two untitled warning cards with no notifications.
        for (int i = 0; i < 2; i ++) {
            title = string.Empty;
            text = Localization.GetString(Localization.StringKey.Mythos_AWarning_Text);
            effectTitle = Localization.GetString(Localization.StringKey.Mythos_ToBringForthHorrors_Title);
            effectText = Localization.GetString(Localization.StringKey.Mythos_ToBringForthHorrors_Text);
            notes = new List<GameNotification>();

            resolveNotes = new List<GameNotification>();
            effect = new MythosEffect(MythosEffect.EffectTiming.Immediate, resolveNotes);

            temp = new MythosCard(title, text, notes, effectTitle, effectText, effect);
            cards.Add(temp);
        }

        // Five cards, each raising one Monster notification.
        for (int i = 0; i < 5; i ++) {
            title = Localization.GetString(Localization.StringKey.Mythos_Monster1);

            text = Localization.GetString(Localization.StringKey.Mythos_StrangeSights_Text);
            effectTitle = Localization.GetString(Localization.StringKey.Mythos_OfAPoisonousTrap_Title);
            effectText = Localization.GetString(Localization.StringKey.Mythos_OfAPoisonousTrap_Text);
            notes = new List<GameNotification>();
            notes.Add(new GameNotification(GameNotification.GameNotificationType.Monster, 1));

            resolveNotes = new List<GameNotification>();
            effect = new MythosEffect(MythosEffect.EffectTiming.Immediate, resolveNotes);
            
            temp = new MythosCard(title, text, notes, effectTitle, effectText, effect);
            cards.Add(temp);
        }

        // Five cards raising one Doom notification each.
        for (int i = 0; i < 5; i ++) {
            title = Localization.GetString(Localization.StringKey.Mythos_Doom1);

            text = Localization.GetString(Localization.StringKey.Mythos_TheStarsAlign_Text);
            effectTitle = Localization.GetString(Localization.StringKey.Mythos_AmidTheStillness_Title);
            effectText = Localization.GetString(Localization.StringKey.Mythos_AmidTheStillness_Text);
            notes = new List<GameNotification>();
            notes.Add(new GameNotification(GameNotification.GameNotificationType.Doom, 1));

            resolveNotes = new List<GameNotification>();
            effect = new MythosEffect(MythosEffect.EffectTiming.Immediate, resolveNotes);
            
            temp = new MythosCard(title, text, notes, effectTitle, effectText, effect);
            cards.Add(temp);
        }

        // Five cards raising Doom twice, as two separate notifications of 1 rather than one of 2.
        for (int i = 0; i < 5; i ++) {
            title = Localization.GetString(Localization.StringKey.Mythos_Doom2);

            text = Localization.GetString(Localization.StringKey.Mythos_TheStarsAlign_Text);
            effectTitle = Localization.GetString(Localization.StringKey.Mythos_AmidTheStillness_Title);
            effectText = Localization.GetString(Localization.StringKey.Mythos_AmidTheStillness_Text);
            notes = new List<GameNotification>();
            notes.Add(new GameNotification(GameNotification.GameNotificationType.Doom, 1));
            notes.Add(new GameNotification(GameNotification.GameNotificationType.Doom, 1));
            
            resolveNotes = new List<GameNotification>();
            effect = new MythosEffect(MythosEffect.EffectTiming.Immediate, resolveNotes);
            
            temp = new MythosCard(title, text, notes, effectTitle, effectText, effect);
            cards.Add(temp);
        }
        
        // Two cards raising one Doom and one Monster notification.
        for (int i = 0; i < 2; i ++) {
            title = Localization.GetString(Localization.StringKey.Mythos_Doom1Monster1);
            
            text = Localization.GetString(Localization.StringKey.Mythos_TheStarsAlign_Text);
            effectTitle = Localization.GetString(Localization.StringKey.Mythos_AmidTheStillness_Title);
            effectText = Localization.GetString(Localization.StringKey.Mythos_AmidTheStillness_Text);
            notes = new List<GameNotification>();
            notes.Add(new GameNotification(GameNotification.GameNotificationType.Doom, 1));
            notes.Add(new GameNotification(GameNotification.GameNotificationType.Monster, 1));
            
            resolveNotes = new List<GameNotification>();
            effect = new MythosEffect(MythosEffect.EffectTiming.Immediate, resolveNotes);
            
            temp = new MythosCard(title, text, notes, effectTitle, effectText, effect);
            cards.Add(temp);
        }
        
        // Two cards raising three separate Doom notifications.
        for (int i = 0; i < 2; i ++) {
            title = Localization.GetString(Localization.StringKey.Mythos_Doom3);
            
            text = Localization.GetString(Localization.StringKey.Mythos_TheStarsAlign_Text);
            effectTitle = Localization.GetString(Localization.StringKey.Mythos_AmidTheStillness_Title);
            effectText = Localization.GetString(Localization.StringKey.Mythos_AmidTheStillness_Text);
            notes = new List<GameNotification>();
            notes.Add(new GameNotification(GameNotification.GameNotificationType.Doom, 1));
            notes.Add(new GameNotification(GameNotification.GameNotificationType.Doom, 1));
            notes.Add(new GameNotification(GameNotification.GameNotificationType.Doom, 1));
            
            resolveNotes = new List<GameNotification>();
            effect = new MythosEffect(MythosEffect.EffectTiming.Immediate, resolveNotes);
            
            temp = new MythosCard(title, text, notes, effectTitle, effectText, effect);
            cards.Add(temp);
        }

        // A third card like the Doom3 ones, stored in threeDoomMythos and not added to the list.
        title = Localization.GetString(Localization.StringKey.Mythos_Doom3);
        
        text = Localization.GetString(Localization.StringKey.Mythos_TheStarsAlign_Text);
        effectTitle = Localization.GetString(Localization.StringKey.Mythos_AmidTheStillness_Title);
        effectText = Localization.GetString(Localization.StringKey.Mythos_AmidTheStillness_Text);
        notes = new List<GameNotification>();
        notes.Add(new GameNotification(GameNotification.GameNotificationType.Doom, 1));
        notes.Add(new GameNotification(GameNotification.GameNotificationType.Doom, 1));
        notes.Add(new GameNotification(GameNotification.GameNotificationType.Doom, 1));
        
        resolveNotes = new List<GameNotification>();
        effect = new MythosEffect(MythosEffect.EffectTiming.Immediate, resolveNotes);
        
        threeDoomMythos = new MythosCard(title, text, notes, effectTitle, effectText, effect);
        
        // The card stored in emptyMythos, with no notifications.
        title = string.Empty;
        text = Localization.GetString(Localization.StringKey.Mythos_AWarning_Text);
        effectTitle = Localization.GetString(Localization.StringKey.Mythos_ToBringForthHorrors_Title);
        effectText = Localization.GetString(Localization.StringKey.Mythos_ToBringForthHorrors_Text);
        
        notes = new List<GameNotification>();
        resolveNotes = new List<GameNotification>();
        effect = new MythosEffect(MythosEffect.EffectTiming.Immediate, resolveNotes);
        
        emptyMythos = new MythosCard(title, text, notes, effectTitle, effectText, effect);
        
        // The only card whose effect timing is AtMidnight rather than Immediate, and it is the
        // last card added to the deck.
        title = Localization.GetString(Localization.StringKey.Mythos_AWarning_Title);
        
        text = Localization.GetString(Localization.StringKey.Mythos_AWarning_Text);
        effectTitle = Localization.GetString(Localization.StringKey.Mythos_AmidTheStillness_Title);
        effectText = Localization.GetString(Localization.StringKey.Mythos_AmidTheStillness_Text);
        notes = new List<GameNotification>();
        
        resolveNotes = new List<GameNotification>();
        effect = new MythosEffect(MythosEffect.EffectTiming.AtMidnight, resolveNotes);
        
        temp = new MythosCard(title, text, notes, effectTitle, effectText, effect);
        cards.Add(temp);
    }
}
