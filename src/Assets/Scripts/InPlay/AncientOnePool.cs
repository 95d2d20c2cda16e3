/*
 * Holds the AncientOne objects still available for play and hands them out either by random draw
 * or by ID. The constructor fills the list through CreateAncientOnes, which builds eight fixed
 * entries from localized text, numbers, flag lists, roll requirements and notification objects.
 * Drawing or pulling an entry removes it from the list. ReturnAncientOne appends an entry back,
 * and ResetPool discards everything and rebuilds all eight. Every method reads or changes the one
 * allAncientOnes list, so the pool holds what has not been drawn since the last build, plus
 * anything returned.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

public class AncientOnePool 
{
    /// <summary>
    /// Live pool contents, starting in build order (Azathoth first, YogSothoth last). Draws remove
    /// entries and returns append them at the end, so the order drifts over time.
    /// </summary>
    List<AncientOne> allAncientOnes = new List<AncientOne>();
    
    
    /// <summary>
    /// Because the list is built here, a new pool always starts with all eight entries.
    /// </summary>
    public AncientOnePool ()
    {
        CreateAncientOnes();
    }
    
    /// <summary>
    /// Returns the list itself, not a copy, so a caller that adds or removes items changes what
    /// later draws can return.
    /// </summary>
    public List<AncientOne> GetAllAncientOnes()
    {
        return allAncientOnes;
    }
    
    /// <summary>
    /// Picks an entry uniformly at random and takes it out of the pool, so it cannot be drawn again
    /// until it is returned or the pool is reset.
    /// </summary>
    public AncientOne RandomAncientOne()
    {
        // The int overload of Range excludes its upper bound, so with eight entries the index runs
        // from 0 to 7. On an empty pool Range(0, 0) yields 0, and the lookup on the next line
        // throws ArgumentOutOfRangeException.
        int index = UnityEngine.Random.Range(0, allAncientOnes.Count);
        
        AncientOne one = allAncientOnes[index]; 

        // Remove deletes the first matching element. Since one was just read from the list, a
        // match is found and the count drops by one.
        allAncientOnes.Remove(one);
        
        return one;
    }
    
    /// <summary>
    /// Searches the list in order by ID. It returns null when no entry with that ID is still in the
    /// pool, for example after that entry was already drawn.
    /// </summary>
    public AncientOne PullAncientOne(AncientOne.AncientOneID toReturn)
    {
        foreach (AncientOne ao in allAncientOnes)
        {
            if (ao.ID == toReturn)
            {
                // Removing inside a foreach works here only because the method returns at once.
                // Moving on to the next element after Remove would make the enumerator throw
                // InvalidOperationException.
                allAncientOnes.Remove(ao);
                return ao;
            }
        }       
        
        return null;
    }
    
    /// <summary>
    /// Clears the list instead of collecting outstanding entries, so objects handed out earlier are
    /// not the ones in the rebuilt pool. All text is fetched from Localization again at this point.
    /// </summary>
    public void ResetPool()
    {
        allAncientOnes.Clear();
        
        CreateAncientOnes();
    }
    
    /// <summary>
    /// Appends without checking for an entry with the same ID. Returning something already in the
    /// pool lists it twice, which doubles its chance of being drawn.
    /// </summary>
    public void ReturnAncientOne(AncientOne toReturn)
    {
        allAncientOnes.Add(toReturn);
    }

    /// <summary>
    /// Builds each entry by reassigning the same locals, passing them to the AncientOne constructor
    /// and appending the result. Entries are added in the order Azathoth, Cthulhu, Hastur, Ithaqua,
    /// Nyarlathotep, ShubNiggurath, Yig, YogSothoth. Called on a non-empty list it adds a second
    /// full set, which is why ResetPool clears first.
    /// </summary>
    protected void CreateAncientOnes()
    {
        AncientOne newOne;
        
        AncientOne.AncientOneID newID;
        
        string newName;
        
        string newAttack;
        string newAwake;
        string newGlobalEffect;
        
        string newGlobalEffectText;
        
        int newElderSigns;
        
        // Both lists are created once here. The same two instances are then cleared, refilled and
        // passed to every constructor call below.
        List<bool> newDoom = new List<bool>();
        List<RollRequirement> newAttackTask = new List<RollRequirement>();
        
        // Each entry gets three fresh notification objects, built from that entry's Global, Attack
        // and Awake notification types.
        GameNotification newGlobal;
        GameNotification newDoomDamage;
        
        GameNotification newAwakeEffect;
        
//------------------------------------------------
        
        newID = AncientOne.AncientOneID.Azathoth;
        // Strings are fetched through Localization when the entry is built. The global effect's
        // title and body use separate keys.
        newName = Localization.GetString(Localization.StringKey.AncientOne_Azathoth_Name);
        newAttack = Localization.GetString(Localization.StringKey.AncientOne_Azathoth_Attack);
        newAwake = Localization.GetString(Localization.StringKey.AncientOne_Azathoth_Awake);
        newGlobalEffect = Localization.GetString(Localization.StringKey.AncientOne_Azathoth_GlobalEffect_Title);
        newGlobalEffectText = Localization.GetString(Localization.StringKey.AncientOne_Azathoth_GlobalEffect_Text);

        // The values per entry are 14 here, then 13, 13, 11, 11, 12, 10 and 12 for the entries
        // below.
        newElderSigns = 14;
        
        // Clearing comes first because in later sections the list still holds the previous entry's
        // flags. Here the result is 12 flags, true at zero-based positions 1, 4, 7 and 10.
        newDoom.Clear();
        newDoom.Add(false);
        newDoom.Add(true);
        newDoom.Add(false);
        newDoom.Add(false);
        newDoom.Add(true);
        newDoom.Add(false);
        newDoom.Add(false);
        newDoom.Add(true);
        newDoom.Add(false);
        newDoom.Add(false);
        newDoom.Add(true);
        newDoom.Add(false);

        // Left empty after clearing, so this is the only entry constructed with no RollRequirement
        // at all.
        newAttackTask.Clear();
        
        newGlobal = new GameNotification(GameNotification.GameNotificationType.Azathoth_Global);
        
        newDoomDamage = new GameNotification(GameNotification.GameNotificationType.Azathoth_Attack);
        
        newAwakeEffect = new GameNotification(GameNotification.GameNotificationType.Azathoth_Awake);

        // Arguments are positional, and the six leading ones are an enum and five strings, so
        // mixing up the string arguments would still compile. The constructor order is name,
        // global title, global text, attack, awake, which differs from the order the strings were
        // fetched in.
        newOne = new AncientOne(
            newID, 
            newName,
            newGlobalEffect,
            newGlobalEffectText,
            newAttack,
            newAwake,
            newElderSigns, 
            newDoom,
            newAttackTask,
            newGlobal,
            newDoomDamage,
            newAwakeEffect);

        allAncientOnes.Add(newOne);
        
        
//------------------------------------------------
        
        newID = AncientOne.AncientOneID.Cthulhu;
        newName = Localization.GetString(Localization.StringKey.AncientOne_Cthulhu_Name);
        newAttack = Localization.GetString(Localization.StringKey.AncientOne_Cthulhu_Attack);
        newAwake = Localization.GetString(Localization.StringKey.AncientOne_Cthulhu_Awake);
        newGlobalEffect = Localization.GetString(Localization.StringKey.AncientOne_Cthulhu_GlobalEffect_Title);
        newGlobalEffectText = Localization.GetString(Localization.StringKey.AncientOne_Cthulhu_GlobalEffect_Text);

        newElderSigns = 13;
        
        // 11 flags, true at positions 2, 4, 6 and 8.
        newDoom.Clear();
        newDoom.Add(false);
        newDoom.Add(false);
        newDoom.Add(true);
        newDoom.Add(false);
        newDoom.Add(true);
        newDoom.Add(false);
        newDoom.Add(true);
        newDoom.Add(false);
        newDoom.Add(true);
        newDoom.Add(false);
        newDoom.Add(false);
        
        newAttackTask.Clear();
        // Each RollRequirement pairs a roll type with an amount. This entry needs one each of
        // three different types.
        newAttackTask.Add(new RollRequirement(RollRequirement.RollType.Terror, 1));   
        newAttackTask.Add(new RollRequirement(RollRequirement.RollType.Lore, 1));
        newAttackTask.Add(new RollRequirement(RollRequirement.RollType.Peril, 1));   

        newGlobal = new GameNotification(GameNotification.GameNotificationType.Cthulhu_Global);
        newDoomDamage = new GameNotification(GameNotification.GameNotificationType.Cthulhu_Attack);
        newAwakeEffect = new GameNotification(GameNotification.GameNotificationType.Cthulhu_Awake);

        newOne = new AncientOne(
            newID, 
            newName,
            newGlobalEffect,
            newGlobalEffectText,
            newAttack,
            newAwake,
            newElderSigns,
            newDoom,
            newAttackTask,
            newGlobal,
            newDoomDamage,
            newAwakeEffect);

        allAncientOnes.Add(newOne);
        
        
//------------------------------------------------
        
        newID = AncientOne.AncientOneID.Hastur;
        newName = Localization.GetString(Localization.StringKey.AncientOne_Hastur_Name);
        newAttack = Localization.GetString(Localization.StringKey.AncientOne_Hastur_Attack);
        newAwake = Localization.GetString(Localization.StringKey.AncientOne_Hastur_Awake);
        newGlobalEffect = Localization.GetString(Localization.StringKey.AncientOne_Hastur_GlobalEffect_Title);
        newGlobalEffectText = Localization.GetString(Localization.StringKey.AncientOne_Hastur_GlobalEffect_Text);
        
        newElderSigns = 13;

        // 11 flags, true at positions 2, 5, 6, 8 and 9.
        newDoom.Clear();
        newDoom.Add(false);
        newDoom.Add(false);
        newDoom.Add(true);
        newDoom.Add(false);
        newDoom.Add(false);
        newDoom.Add(true);
        newDoom.Add(true);
        newDoom.Add(false);
        newDoom.Add(true);
        newDoom.Add(true);
        newDoom.Add(false);

        // This is the only entry whose list includes a negative amount.
        newAttackTask.Clear();
        newAttackTask.Add(new RollRequirement(RollRequirement.RollType.Investigation, -1)); // custom one
        newAttackTask.Add(new RollRequirement(RollRequirement.RollType.Lore, 1));
        newAttackTask.Add(new RollRequirement(RollRequirement.RollType.Terror, 1));
        
        newGlobal = new GameNotification(GameNotification.GameNotificationType.Hastur_Global);
        newDoomDamage = new GameNotification(GameNotification.GameNotificationType.Hastur_Attack);
        newAwakeEffect = new GameNotification(GameNotification.GameNotificationType.Hastur_Awake);

        newOne = new AncientOne(
            newID, 
            newName,
            newGlobalEffect,
            newGlobalEffectText,
            newAttack,
            newAwake,
            newElderSigns,
            newDoom,
            newAttackTask,
            newGlobal,
            newDoomDamage,
            newAwakeEffect);

        allAncientOnes.Add(newOne);
        
        
//------------------------------------------------
        
        newID = AncientOne.AncientOneID.Ithaqua;
        newName = Localization.GetString(Localization.StringKey.AncientOne_Ithaqua_Name);
        newAttack = Localization.GetString(Localization.StringKey.AncientOne_Ithaqua_Attack);
        newAwake = Localization.GetString(Localization.StringKey.AncientOne_Ithaqua_Awake);
        newGlobalEffect = Localization.GetString(Localization.StringKey.AncientOne_Ithaqua_GlobalEffect_Title);
        newGlobalEffectText = Localization.GetString(Localization.StringKey.AncientOne_Ithaqua_GlobalEffect_Text);

        newElderSigns = 11;

        // 9 flags, true at positions 2, 4 and 7, which makes three true values, the fewest of any
        // entry.
        newDoom.Clear();
        newDoom.Add(false);
        newDoom.Add(false);
        newDoom.Add(true);
        newDoom.Add(false);
        newDoom.Add(true);
        newDoom.Add(false);
        newDoom.Add(false);
        newDoom.Add(true);
        newDoom.Add(false);

        newAttackTask.Clear();
        // An Investigation amount of 3 also appears for YogSothoth. Both of those entries add two
        // single-amount items after it.
        newAttackTask.Add(new RollRequirement(RollRequirement.RollType.Investigation, 3));
        newAttackTask.Add(new RollRequirement(RollRequirement.RollType.Terror, 1));
        newAttackTask.Add(new RollRequirement(RollRequirement.RollType.Peril, 1));
        
        newGlobal = new GameNotification(GameNotification.GameNotificationType.Ithaqua_Global);
        newDoomDamage = new GameNotification(GameNotification.GameNotificationType.Ithaqua_Attack);
        newAwakeEffect = new GameNotification(GameNotification.GameNotificationType.Ithaqua_Awake);

        newOne = new AncientOne(
            newID, 
            newName,
            newGlobalEffect,
            newGlobalEffectText,
            newAttack,
            newAwake,
            newElderSigns,
            newDoom,
            newAttackTask,
            newGlobal,
            newDoomDamage,
            newAwakeEffect);

        allAncientOnes.Add(newOne);
        
        
//------------------------------------------------
        
        newID = AncientOne.AncientOneID.Nyarlathotep;
        newName = Localization.GetString(Localization.StringKey.AncientOne_Nyarlathotep_Name);
        newAttack = Localization.GetString(Localization.StringKey.AncientOne_Nyarlathotep_Attack);
        newAwake = Localization.GetString(Localization.StringKey.AncientOne_Nyarlathotep_Awake);
        newGlobalEffect = Localization.GetString(Localization.StringKey.AncientOne_Nyarlathotep_GlobalEffect_Title);
        newGlobalEffectText = Localization.GetString(Localization.StringKey.AncientOne_Nyarlathotep_GlobalEffect_Text);
        
        newElderSigns = 11;
        
        // 9 flags, true at positions 0, 2, 4 and 6. This is the first entry in build order whose
        // list starts with true.
        newDoom.Clear();
        newDoom.Add(true);
        newDoom.Add(false);
        newDoom.Add(true);
        newDoom.Add(false);
        newDoom.Add(true);
        newDoom.Add(false);
        newDoom.Add(true);
        newDoom.Add(false);
        newDoom.Add(false);

        newAttackTask.Clear();
        // The same type appears twice as two separate list items, not as one item with amount 2.
        newAttackTask.Add(new RollRequirement(RollRequirement.RollType.Terror, 1));   
        newAttackTask.Add(new RollRequirement(RollRequirement.RollType.Terror, 1));

        newGlobal = new GameNotification(GameNotification.GameNotificationType.Nyarlathotep_Global);
        newDoomDamage = new GameNotification(GameNotification.GameNotificationType.Nyarlathotep_Attack);
        newAwakeEffect = new GameNotification(GameNotification.GameNotificationType.Nyarlathotep_Awake);

        newOne = new AncientOne(
            newID, 
            newName,
            newGlobalEffect,
            newGlobalEffectText,
            newAttack,
            newAwake,
            newElderSigns,
            newDoom,
            newAttackTask,
            newGlobal,
            newDoomDamage,
            newAwakeEffect);

        allAncientOnes.Add(newOne);
        
        
//------------------------------------------------
 
        newID = AncientOne.AncientOneID.ShubNiggurath;
        newName = Localization.GetString(Localization.StringKey.AncientOne_ShubNiggurath_Name);
        newAttack = Localization.GetString(Localization.StringKey.AncientOne_ShubNiggurath_Attack);
        newAwake = Localization.GetString(Localization.StringKey.AncientOne_ShubNiggurath_Awake);
        newGlobalEffect = Localization.GetString(Localization.StringKey.AncientOne_ShubNiggurath_GlobalEffect_Title);
        newGlobalEffectText = Localization.GetString(Localization.StringKey.AncientOne_ShubNiggurath_GlobalEffect_Text);

        newElderSigns = 12;
        
        // 10 flags with seven true values (all positions except 1, 5 and 9), the most of any
        // entry.
        newDoom.Clear();
        newDoom.Add(true);
        newDoom.Add(false);
        newDoom.Add(true);
        newDoom.Add(true);
        newDoom.Add(true);
        newDoom.Add(false);
        newDoom.Add(true);
        newDoom.Add(true);
        newDoom.Add(true);
        newDoom.Add(false);
        
        newAttackTask.Clear();
        newAttackTask.Add(new RollRequirement(RollRequirement.RollType.Lore, 1));
        newAttackTask.Add(new RollRequirement(RollRequirement.RollType.Lore, 1));
        newAttackTask.Add(new RollRequirement(RollRequirement.RollType.Terror, 1));

        // These notification types use the short Shub prefix instead of the full ID name.
        // YogSothoth below does the same with Yog.
        newGlobal = new GameNotification(GameNotification.GameNotificationType.Shub_Global);
        newDoomDamage = new GameNotification(GameNotification.GameNotificationType.Shub_Attack);
        newAwakeEffect = new GameNotification(GameNotification.GameNotificationType.Shub_Awake);

        newOne = new AncientOne(
            newID, 
            newName,
            newGlobalEffect,
            newGlobalEffectText,
            newAttack,
            newAwake,
            newElderSigns,
            newDoom,
            newAttackTask,
            newGlobal,
            newDoomDamage,
            newAwakeEffect);

        allAncientOnes.Add(newOne);
        
        
//------------------------------------------------

        newID = AncientOne.AncientOneID.Yig;
        newName = Localization.GetString(Localization.StringKey.AncientOne_Yig_Name);
        newAttack = Localization.GetString(Localization.StringKey.AncientOne_Yig_Attack);
        newAwake = Localization.GetString(Localization.StringKey.AncientOne_Yig_Awake);
        newGlobalEffect = Localization.GetString(Localization.StringKey.AncientOne_Yig_GlobalEffect_Title);
        newGlobalEffectText = Localization.GetString(Localization.StringKey.AncientOne_Yig_GlobalEffect_Text);
        
        // 10 is the lowest value among the eight entries.
        newElderSigns = 10;

        // 8 flags, the shortest list, true at positions 0, 2, 3, 4 and 6.
        newDoom.Clear();
        newDoom.Add(true);
        newDoom.Add(false);
        newDoom.Add(true);
        newDoom.Add(true);
        newDoom.Add(true);
        newDoom.Add(false);
        newDoom.Add(true);
        newDoom.Add(false);
        
        newAttackTask.Clear();
        // This entry has only two Peril items.
        newAttackTask.Add(new RollRequirement(RollRequirement.RollType.Peril, 1));
        newAttackTask.Add(new RollRequirement(RollRequirement.RollType.Peril, 1));

        newGlobal = new GameNotification(GameNotification.GameNotificationType.Yig_Global);
        newDoomDamage = new GameNotification(GameNotification.GameNotificationType.Yig_Attack);
        newAwakeEffect = new GameNotification(GameNotification.GameNotificationType.Yig_Awake);

        newOne = new AncientOne(
            newID, 
            newName,
            newGlobalEffect,
            newGlobalEffectText,
            newAttack,
            newAwake,
            newElderSigns, 
            newDoom,
            newAttackTask,
            newGlobal,
            newDoomDamage,
            newAwakeEffect);

        allAncientOnes.Add(newOne);

//------------------------------------------------

        newID = AncientOne.AncientOneID.YogSothoth;
        newName = Localization.GetString(Localization.StringKey.AncientOne_YogSothoth_Name);
        newAttack = Localization.GetString(Localization.StringKey.AncientOne_YogSothoth_Attack);
        newAwake = Localization.GetString(Localization.StringKey.AncientOne_YogSothoth_Awake);
        newGlobalEffect = Localization.GetString(Localization.StringKey.AncientOne_YogSothoth_GlobalEffect_Title);
        newGlobalEffectText = Localization.GetString(Localization.StringKey.AncientOne_YogSothoth_GlobalEffect_Text);
        
        newElderSigns = 12;

        // 10 flags, true at positions 2, 5, 7 and 8.
        newDoom.Clear();
        newDoom.Add(false);
        newDoom.Add(false);
        newDoom.Add(true);
        newDoom.Add(false);
        newDoom.Add(false);
        newDoom.Add(true);
        newDoom.Add(false);
        newDoom.Add(true);
        newDoom.Add(true);
        newDoom.Add(false);

        newAttackTask.Clear();
        newAttackTask.Add(new RollRequirement(RollRequirement.RollType.Investigation, 3));
        newAttackTask.Add(new RollRequirement(RollRequirement.RollType.Lore, 1));
        newAttackTask.Add(new RollRequirement(RollRequirement.RollType.Lore, 1));       
        
        newGlobal = new GameNotification(GameNotification.GameNotificationType.Yog_Global);
        newDoomDamage = new GameNotification(GameNotification.GameNotificationType.Yog_Attack);
        newAwakeEffect = new GameNotification(GameNotification.GameNotificationType.Yog_Awake);

        newOne = new AncientOne(
            newID, 
            newName,
            newGlobalEffect,
            newGlobalEffectText,
            newAttack,
            newAwake,
            newElderSigns,
            newDoom,
            newAttackTask,
            newGlobal,
            newDoomDamage,
            newAwakeEffect);

        // This is the last entry, so a freshly built pool holds eight items.
        allAncientOnes.Add(newOne);
        
        
//------------------------------------------------

    }
}
