/*
 * Builds and hands out the fixed set of sixteen investigators a game can draw from.
 * CreateInvestigators fills allInvestigators with newly constructed Investigator objects whose
 * names and effect texts come from Localization. The constructor or ResetPool then copies those
 * same objects into availableInvestigators. PullRandomInvestigator and RemoveInvestigatorFromPool
 * take investigators out of the available list, and ReturnInvestigator puts them back, so that
 * list shrinks and grows during play while GetAllInvestigators still exposes the full set. Both
 * lists are instance state, so each InvestigatorPool keeps its own draw state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class InvestigatorPool
{
    /// <summary>
    /// Master list of every investigator built by CreateInvestigators, in creation order from NUN
    /// to DOCTOR. It is cleared and refilled in place rather than replaced, so the same List object
    /// lives as long as the pool does.
    /// </summary>
    private List<Investigator> allInvestigators = new List<Investigator>();
    /// <summary>
    /// Investigators that can still be drawn. It starts with the same objects as allInvestigators
    /// in the same order. Draws remove entries and ReturnInvestigator appends them, so after play
    /// its order no longer matches allInvestigators.
    /// </summary>
    private List<Investigator> availableInvestigators = new List<Investigator>();

    /// <summary>
    /// Runs the same two steps as ResetPool. CreateInvestigators has to run first, because filling
    /// availableInvestigators before it would copy an empty list and leave nothing to draw.
    /// </summary>
    public InvestigatorPool()
    {
        // Create all investigators
        CreateInvestigators();

        // All investigators are available at start
        availableInvestigators.Clear();
        // AddRange copies the references into a separate list. Later removals from
        // availableInvestigators therefore leave allInvestigators holding all sixteen.
        availableInvestigators.AddRange(allInvestigators);
    }

    // Pull a random investigator from the pool of available investigators
    // This removes the investigator from the pool
    public Investigator PullRandomInvestigator()
    {
        Investigator returnInvestigator;
        // The int overload of UnityEngine.Random.Range excludes its upper bound, so choice is an
        // index from 0 to Count - 1. With all sixteen available that range is 0 to 15, and a
        // choice of 5 at the start picks MAGICIAN, the sixth entry built. On an empty pool
        // Range(0, 0) returns 0 and the indexer on the next line throws
        // ArgumentOutOfRangeException. Callers therefore must not draw more times than there are
        // investigators available.
        int choice = UnityEngine.Random.Range(0, availableInvestigators.Count);
        // The entry is read before RemoveAt because removal shifts every later entry down one
        // index. After that shift, choice would point at the next investigator instead.
        returnInvestigator = availableInvestigators[choice];
        // Removing by index rather than by value takes out exactly the chosen slot, even if the
        // list holds the same investigator twice. Count drops by one, and in the example above
        // DOCTOR moves from index 15 to 14.
        availableInvestigators.RemoveAt(choice);
        return returnInvestigator;
    }

    // Pull a specific investigator by ID
    public Investigator PullInvestigator(Investigator.InvestigatorID idToPull)
    {
        // Stays null when no available investigator has the requested ID, including one that was
        // drawn earlier and not returned, so callers need a null check.
        Investigator returnInvestigator = null;
        // The linear search covers the available list only. An ID that is present in
        // allInvestigators but was already drawn is not found here.
        foreach (Investigator i in availableInvestigators)
        {
            // The break stops at the first match. If the same investigator had been returned
            // twice, only its first occurrence is found.
            if (i.ID == idToPull)
            {
                returnInvestigator = i;
                break;
            }
        }

        return returnInvestigator;
    }

    // Removes the specified investigator from the pool
    public void RemoveInvestigatorFromPool(Investigator toRemove)
    {
        // Contains and Remove both compare using the List's equality check on Investigator. An
        // investigator that is not currently available, or null, is ignored without error.
        if (availableInvestigators.Contains(toRemove))
        {
            // Remove takes out only the first matching occurrence. If the same investigator was
            // returned twice, one copy stays in the pool after this call.
            availableInvestigators.Remove(toRemove);
        }
    }

    // Places an investigator back into the pool
    public void ReturnInvestigator(Investigator toReturn)
    {
        // Appends with no check for duplicates or for membership in allInvestigators. Returning an
        // investigator that is already available gives it two entries, which doubles its chance in
        // PullRandomInvestigator. It goes to the end of the list, so the indices of the others are
        // unchanged.
        availableInvestigators.Add(toReturn);
    }

    // Returns the full list of all investigators (whether available or not)
    public List<Investigator> GetAllInvestigators()
    {
        // Returns the live list, not a copy, so adding to or removing from it changes the pool's
        // master list. A caller holding this reference sees the new objects after ResetPool
        // refills the list in place.
        return allInvestigators;
    }

    // Clears and re-creates the investigator pool
    // All investigators will be available
    public void ResetPool()
    {
        // Create all investigators
        CreateInvestigators();
        
        // All investigators are available at start
        availableInvestigators.Clear();
        // After this line both lists hold only the newly built objects. Investigators handed out
        // before the reset are separate instances that appear in neither list. Passing one of them
        // to ReturnInvestigator would add an old instance alongside the new ones.
        availableInvestigators.AddRange(allInvestigators);
    }

    // Creates all investigators
    protected void CreateInvestigators()
    {
        // Clear out list first
        allInvestigators.Clear();

        // Each block below overwrites these locals and then builds one Investigator from them.
        // Every block must therefore set all seven values, because any value a block skips carries
        // over from the block above.
        Investigator tempInvestigator;

        // Local vars to define investigator data
        Investigator.InvestigatorID newID;
        // The four strings are fetched from Localization.GetString each time CreateInvestigators
        // runs. ResetPool runs it again, so the constructor calls receive fresh lookups after a
        // reset.
        string newName;
        string newTitle;
        string newGEName;
        string newGEText;
        // In all sixteen entries sanity and stamina add up to 10. For example, NUN has 7 and 3,
        // MAGICIAN 5 and 5, and ARCHAEOLOGIST 3 and 7.
        int newSanity;
        int newStamina;
        // One list object is reused for every investigator: each block clears it, then adds that
        // investigator's starting item types before the constructor call. Each Add makes one
        // entry, so a type added twice appears twice in the list.
        List<InventoryItem.InventoryType> newInitItems = new List<InventoryItem.InventoryType>();

        // NUN
        newID = Investigator.InvestigatorID.NUN;
        // Each block pairs one InvestigatorID with the four StringKey values for that same
        // investigator. When a block is copied to add a new investigator, all five must change
        // together, or the new entry gets another investigator's texts.
        newName = Localization.GetString(Localization.StringKey.Investigator_Nun_Name);
        newTitle = Localization.GetString(Localization.StringKey.Investigator_Nun_Title);
        newGEName = Localization.GetString(Localization.StringKey.Investigator_Nun_GameEffect_Title);
        newGEText = Localization.GetString(Localization.StringKey.Investigator_Nun_GameEffect_Text);
        newSanity = 7;
        newStamina = 3;
        newInitItems.Clear();
        newInitItems.Add(InventoryItem.InventoryType.CommonItem);
        newInitItems.Add(InventoryItem.InventoryType.UniqueItem);
        newInitItems.Add(InventoryItem.InventoryType.Spell);
        // Arguments are positional: ID, name, title, effect title, effect text, sanity, stamina,
        // starting items. Swapping sanity and stamina would still compile, because both are int,
        // and would silently exchange the values. The four strings carry the same risk.
        tempInvestigator = new Investigator(newID,
                                            newName,
                                            newTitle,
                                            newGEName,
                                            newGEText,
                                            newSanity,
                                            newStamina,
                                            newInitItems);
        // The order of these Add calls sets the order of allInvestigators and the initial order of
        // availableInvestigators. NUN is index 0 and DOCTOR is index 15.
        allInvestigators.Add(tempInvestigator);

        // PROFESSOR
        newID = Investigator.InvestigatorID.PROFESSOR;
        newName = Localization.GetString(Localization.StringKey.Investigator_Professor_Name);
        newTitle = Localization.GetString(Localization.StringKey.Investigator_Professor_Title);
        newGEName = Localization.GetString(Localization.StringKey.Investigator_Professor_GameEffect_Title);
        newGEText = Localization.GetString(Localization.StringKey.Investigator_Professor_GameEffect_Text);
        newSanity = 7;
        newStamina = 3;
        // Clearing before adding keeps NUN's three item types out of PROFESSOR's list. Without the
        // Clear, PROFESSOR would be built with five entries instead of two.
        newInitItems.Clear();
        newInitItems.Add(InventoryItem.InventoryType.Spell);
        newInitItems.Add(InventoryItem.InventoryType.UniqueItem);
        tempInvestigator = new Investigator(newID,
                                            newName,
                                            newTitle,
                                            newGEName,
                                            newGEText,
                                            newSanity,
                                            newStamina,
                                            newInitItems);
        allInvestigators.Add(tempInvestigator);

        // AUTHOR
        newID = Investigator.InvestigatorID.AUTHOR;
        newName = Localization.GetString(Localization.StringKey.Investigator_Author_Name);
        newTitle = Localization.GetString(Localization.StringKey.Investigator_Author_Title);
        newGEName = Localization.GetString(Localization.StringKey.Investigator_Author_GameEffect_Title);
        newGEText = Localization.GetString(Localization.StringKey.Investigator_Author_GameEffect_Text);
        // AUTHOR and DILETTANTE are built with the same values apart from ID and texts: sanity 6,
        // stamina 4, and CommonItem plus Spell.
        newSanity = 6;
        newStamina = 4;
        newInitItems.Clear();
        newInitItems.Add(InventoryItem.InventoryType.CommonItem);
        newInitItems.Add(InventoryItem.InventoryType.Spell);
        tempInvestigator = new Investigator(newID,
                                            newName,
                                            newTitle,
                                            newGEName,
                                            newGEText,
                                            newSanity,
                                            newStamina,
                                            newInitItems);
        allInvestigators.Add(tempInvestigator);

        // DILETTANTE
        newID = Investigator.InvestigatorID.DILETTANTE;
        newName = Localization.GetString(Localization.StringKey.Investigator_Dilettante_Name);
        newTitle = Localization.GetString(Localization.StringKey.Investigator_Dilettante_Title);
        newGEName = Localization.GetString(Localization.StringKey.Investigator_Dilettante_GameEffect_Title);
        newGEText = Localization.GetString(Localization.StringKey.Investigator_Dilettante_GameEffect_Text);
        newSanity = 6;
        newStamina = 4;
        newInitItems.Clear();
        newInitItems.Add(InventoryItem.InventoryType.CommonItem);
        newInitItems.Add(InventoryItem.InventoryType.Spell);
        tempInvestigator = new Investigator(newID,
                                            newName,
                                            newTitle,
                                            newGEName,
                                            newGEText,
                                            newSanity,
                                            newStamina,
                                            newInitItems);
        allInvestigators.Add(tempInvestigator);

        // PRIVATE_EYE
        newID = Investigator.InvestigatorID.PRIVATE_EYE;
        newName = Localization.GetString(Localization.StringKey.Investigator_PrivateEye_Name);
        newTitle = Localization.GetString(Localization.StringKey.Investigator_PrivateEye_Title);
        newGEName = Localization.GetString(Localization.StringKey.Investigator_PrivateEye_GameEffect_Title);
        newGEText = Localization.GetString(Localization.StringKey.Investigator_PrivateEye_GameEffect_Text);
        newSanity = 4;
        newStamina = 6;
        newInitItems.Clear();
        newInitItems.Add(InventoryItem.InventoryType.CommonItem);
        // PRIVATE_EYE and RESEARCHER are the only two entries whose starting list contains a Clue,
        // each paired with a CommonItem.
        newInitItems.Add(InventoryItem.InventoryType.Clue);
        tempInvestigator = new Investigator(newID,
                                            newName,
                                            newTitle,
                                            newGEName,
                                            newGEText,
                                            newSanity,
                                            newStamina,
                                            newInitItems);
        allInvestigators.Add(tempInvestigator);

        // MAGICIAN
        newID = Investigator.InvestigatorID.MAGICIAN;
        newName = Localization.GetString(Localization.StringKey.Investigator_Magician_Name);
        newTitle = Localization.GetString(Localization.StringKey.Investigator_Magician_Title);
        newGEName = Localization.GetString(Localization.StringKey.Investigator_Magician_GameEffect_Title);
        newGEText = Localization.GetString(Localization.StringKey.Investigator_Magician_GameEffect_Text);
        newSanity = 5;
        newStamina = 5;
        newInitItems.Clear();
        newInitItems.Add(InventoryItem.InventoryType.UniqueItem);
        newInitItems.Add(InventoryItem.InventoryType.Spell);
        // Spell is added twice, so MAGICIAN's list has three entries: one UniqueItem and two
        // Spell.
        newInitItems.Add(InventoryItem.InventoryType.Spell);
        tempInvestigator = new Investigator(newID,
                                            newName,
                                            newTitle,
                                            newGEName,
                                            newGEText,
                                            newSanity,
                                            newStamina,
                                            newInitItems);
        allInvestigators.Add(tempInvestigator);

        // ARCHAEOLOGIST
        newID = Investigator.InvestigatorID.ARCHAEOLOGIST;
        newName = Localization.GetString(Localization.StringKey.Investigator_Archaeologist_Name);
        newTitle = Localization.GetString(Localization.StringKey.Investigator_Archaeologist_Title);
        newGEName = Localization.GetString(Localization.StringKey.Investigator_Archaeologist_GameEffect_Title);
        newGEText = Localization.GetString(Localization.StringKey.Investigator_Archaeologist_GameEffect_Text);
        newSanity = 3;
        newStamina = 7;
        newInitItems.Clear();
        newInitItems.Add(InventoryItem.InventoryType.CommonItem);
        newInitItems.Add(InventoryItem.InventoryType.UniqueItem);
        // UniqueItem is added twice, giving ARCHAEOLOGIST three entries: one CommonItem and two
        // UniqueItem. This is the only entry with two UniqueItem.
        newInitItems.Add(InventoryItem.InventoryType.UniqueItem);
        tempInvestigator = new Investigator(newID,
                                            newName,
                                            newTitle,
                                            newGEName,
                                            newGEText,
                                            newSanity,
                                            newStamina,
                                            newInitItems);
        allInvestigators.Add(tempInvestigator);

        // RESEARCHER
        newID = Investigator.InvestigatorID.RESEARCHER;
        newName = Localization.GetString(Localization.StringKey.Investigator_Researcher_Name);
        newTitle = Localization.GetString(Localization.StringKey.Investigator_Researcher_Title);
        newGEName = Localization.GetString(Localization.StringKey.Investigator_Researcher_GameEffect_Title);
        newGEText = Localization.GetString(Localization.StringKey.Investigator_Researcher_GameEffect_Text);
        newSanity = 5;
        newStamina = 5;
        newInitItems.Clear();
        newInitItems.Add(InventoryItem.InventoryType.CommonItem);
        newInitItems.Add(InventoryItem.InventoryType.Clue);
        tempInvestigator = new Investigator(newID,
                                            newName,
                                            newTitle,
                                            newGEName,
                                            newGEText,
                                            newSanity,
                                            newStamina,
                                            newInitItems);
        allInvestigators.Add(tempInvestigator);

        // SCIENTIST
        newID = Investigator.InvestigatorID.SCIENTIST;
        newName = Localization.GetString(Localization.StringKey.Investigator_Scientist_Name);
        newTitle = Localization.GetString(Localization.StringKey.Investigator_Scientist_Title);
        newGEName = Localization.GetString(Localization.StringKey.Investigator_Scientist_GameEffect_Title);
        newGEText = Localization.GetString(Localization.StringKey.Investigator_Scientist_GameEffect_Text);
        newSanity = 6;
        newStamina = 4;
        newInitItems.Clear();
        newInitItems.Add(InventoryItem.InventoryType.UniqueItem);
        newInitItems.Add(InventoryItem.InventoryType.Spell);
        tempInvestigator = new Investigator(newID,
                                            newName,
                                            newTitle,
                                            newGEName,
                                            newGEText,
                                            newSanity,
                                            newStamina,
                                            newInitItems);
        allInvestigators.Add(tempInvestigator);

        // PHOTOGRAPHER
        newID = Investigator.InvestigatorID.PHOTOGRAPHER;
        newName = Localization.GetString(Localization.StringKey.Investigator_Photographer_Name);
        newTitle = Localization.GetString(Localization.StringKey.Investigator_Photographer_Title);
        newGEName = Localization.GetString(Localization.StringKey.Investigator_Photographer_GameEffect_Title);
        newGEText = Localization.GetString(Localization.StringKey.Investigator_Photographer_GameEffect_Text);
        newSanity = 4;
        newStamina = 6;
        newInitItems.Clear();
        newInitItems.Add(InventoryItem.InventoryType.CommonItem);
        newInitItems.Add(InventoryItem.InventoryType.UniqueItem);
        tempInvestigator = new Investigator(newID,
                                            newName,
                                            newTitle,
                                            newGEName,
                                            newGEText,
                                            newSanity,
                                            newStamina,
                                            newInitItems);
        allInvestigators.Add(tempInvestigator);

        // GANGSTER
        newID = Investigator.InvestigatorID.GANGSTER;
        newName = Localization.GetString(Localization.StringKey.Investigator_Gangster_Name);
        newTitle = Localization.GetString(Localization.StringKey.Investigator_Gangster_Title);
        newGEName = Localization.GetString(Localization.StringKey.Investigator_Gangster_GameEffect_Title);
        newGEText = Localization.GetString(Localization.StringKey.Investigator_Gangster_GameEffect_Text);
        newSanity = 3;
        newStamina = 7;
        newInitItems.Clear();
        newInitItems.Add(InventoryItem.InventoryType.CommonItem);
        // GANGSTER's two entries are both CommonItem, with no UniqueItem, Spell or Clue. It shares
        // the 3 sanity, 7 stamina split with ARCHAEOLOGIST.
        newInitItems.Add(InventoryItem.InventoryType.CommonItem);
        tempInvestigator = new Investigator(newID,
                                            newName,
                                            newTitle,
                                            newGEName,
                                            newGEText,
                                            newSanity,
                                            newStamina,
                                            newInitItems);
        allInvestigators.Add(tempInvestigator);

        // STUDENT
        newID = Investigator.InvestigatorID.STUDENT;
        newName = Localization.GetString(Localization.StringKey.Investigator_Student_Name);
        newTitle = Localization.GetString(Localization.StringKey.Investigator_Student_Title);
        newGEName = Localization.GetString(Localization.StringKey.Investigator_Student_GameEffect_Title);
        newGEText = Localization.GetString(Localization.StringKey.Investigator_Student_GameEffect_Text);
        newSanity = 5;
        newStamina = 5;
        newInitItems.Clear();
        newInitItems.Add(InventoryItem.InventoryType.CommonItem);
        newInitItems.Add(InventoryItem.InventoryType.UniqueItem);
        tempInvestigator = new Investigator(newID,
                                            newName,
                                            newTitle,
                                            newGEName,
                                            newGEText,
                                            newSanity,
                                            newStamina,
                                            newInitItems);
        allInvestigators.Add(tempInvestigator);

        // DRIFTER
        newID = Investigator.InvestigatorID.DRIFTER;
        newName = Localization.GetString(Localization.StringKey.Investigator_Drifter_Name);
        newTitle = Localization.GetString(Localization.StringKey.Investigator_Drifter_Title);
        newGEName = Localization.GetString(Localization.StringKey.Investigator_Drifter_GameEffect_Title);
        newGEText = Localization.GetString(Localization.StringKey.Investigator_Drifter_GameEffect_Text);
        newSanity = 4;
        newStamina = 6;
        newInitItems.Clear();
        newInitItems.Add(InventoryItem.InventoryType.CommonItem);
        newInitItems.Add(InventoryItem.InventoryType.UniqueItem);
        // DRIFTER gets one each of CommonItem, UniqueItem and Spell, the same three types as NUN,
        // though NUN adds them in a different order.
        newInitItems.Add(InventoryItem.InventoryType.Spell);
        tempInvestigator = new Investigator(newID,
                                            newName,
                                            newTitle,
                                            newGEName,
                                            newGEText,
                                            newSanity,
                                            newStamina,
                                            newInitItems);
        allInvestigators.Add(tempInvestigator);

        // SALESMAN
        newID = Investigator.InvestigatorID.SALESMAN;
        newName = Localization.GetString(Localization.StringKey.Investigator_Salesman_Name);
        newTitle = Localization.GetString(Localization.StringKey.Investigator_Salesman_Title);
        newGEName = Localization.GetString(Localization.StringKey.Investigator_Salesman_GameEffect_Title);
        newGEText = Localization.GetString(Localization.StringKey.Investigator_Salesman_GameEffect_Text);
        newSanity = 4;
        newStamina = 6;
        newInitItems.Clear();
        newInitItems.Add(InventoryItem.InventoryType.CommonItem);
        newInitItems.Add(InventoryItem.InventoryType.CommonItem);
        // SALESMAN gets three entries: two CommonItem and one UniqueItem. With NUN, MAGICIAN,
        // ARCHAEOLOGIST and DRIFTER, it is one of the five investigators built with three starting
        // types rather than two.
        newInitItems.Add(InventoryItem.InventoryType.UniqueItem);
        tempInvestigator = new Investigator(newID,
                                            newName,
                                            newTitle,
                                            newGEName,
                                            newGEText,
                                            newSanity,
                                            newStamina,
                                            newInitItems);
        allInvestigators.Add(tempInvestigator);

        // PSYCHOLOGIST
        newID = Investigator.InvestigatorID.PSYCHOLOGIST;
        newName = Localization.GetString(Localization.StringKey.Investigator_Psychologist_Name);
        newTitle = Localization.GetString(Localization.StringKey.Investigator_Psychologist_Title);
        newGEName = Localization.GetString(Localization.StringKey.Investigator_Psychologist_GameEffect_Title);
        newGEText = Localization.GetString(Localization.StringKey.Investigator_Psychologist_GameEffect_Text);
        newSanity = 6;
        newStamina = 4;
        newInitItems.Clear();
        newInitItems.Add(InventoryItem.InventoryType.CommonItem);
        newInitItems.Add(InventoryItem.InventoryType.UniqueItem);
        tempInvestigator = new Investigator(newID,
                                            newName,
                                            newTitle,
                                            newGEName,
                                            newGEText,
                                            newSanity,
                                            newStamina,
                                            newInitItems);
        allInvestigators.Add(tempInvestigator);

        // DOCTOR
        newID = Investigator.InvestigatorID.DOCTOR;
        newName = Localization.GetString(Localization.StringKey.Investigator_Doctor_Name);
        newTitle = Localization.GetString(Localization.StringKey.Investigator_Doctor_Title);
        newGEName = Localization.GetString(Localization.StringKey.Investigator_Doctor_GameEffect_Title);
        newGEText = Localization.GetString(Localization.StringKey.Investigator_Doctor_GameEffect_Text);
        newSanity = 5;
        newStamina = 5;
        newInitItems.Clear();
        newInitItems.Add(InventoryItem.InventoryType.CommonItem);
        newInitItems.Add(InventoryItem.InventoryType.Spell);
        tempInvestigator = new Investigator(newID,
                                            newName,
                                            newTitle,
                                            newGEName,
                                            newGEText,
                                            newSanity,
                                            newStamina,
                                            newInitItems);
        // This is the sixteenth and last Add, so allInvestigators.Count is 16 once the method
        // returns. From a full pool, PullRandomInvestigator can therefore be called sixteen times
        // before the available list is empty.
        allInvestigators.Add(tempInvestigator);
    }
}
