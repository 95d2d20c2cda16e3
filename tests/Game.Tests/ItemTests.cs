using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// J10 (items, spells, clues, abilities from the header's inventory) and J11 (the entrance), on the game
// scene that GameScene (Scene.cs) makes.
public class ItemTests
{
    // J10: a revolver from the header's inventory, used through the instant-use dialog, adds the yellow die; a
    // clue (disabled before a roll) opens nothing.
    [Fact]
    public void ItemFromTheHeaderInventoryIsUsedThroughItsDialog()
    {
        GameModel model = NewGame(Investigator.InvestigatorID.PRIVATE_EYE);
        InventoryItem revolver = Give(model.commonDeck.DrawCard(InventoryItem.InventoryID.Common_38Revolver));
        InventoryItem clue = Give(InventoryItem.GetClueToken());
        GameController game = PlayLocation(FirstLocation());

        OpenInventory(game);
        // Before any roll the clue is disabled, so clicking it opens no dialog.
        ItemInList(game, clue).Clicked();
        Scene.Frames(1f);
        Assert.False(DialogViewController.Instance.DialogShowing());

        ItemInList(game, revolver).Clicked();
        Scene.Frames(1f);
        DialogInstantUseInventoryController dialog = DialogViewController.Instance.dialogInstantUse;
        Assert.True(dialog.gameObject.activeSelf);
        // The dialog is titled with the item's name.
        Assert.Equal(revolver.Name, dialog.textTitle.Text);
        dialog.ConfirmDialog();
        Scene.Frames(1f);

        Assert.False(DialogViewController.Instance.DialogShowing());
        // Using the revolver spends it and puts the yellow die in play.
        Assert.DoesNotContain(revolver, model.ActiveInvestigator.GetAllInventoryItems());
        Assert.Equal(Die.DieState.Added, DieOfType(model, Die.DieType.Yellow).State);
    }

    // J10: after a roll, a clue re-rolls the dice put in its dialog and is spent, which gives the Private Eye
    // one free re-roll (ability button).
    [Fact]
    public void ClueRerollsTheDice()
    {
        GameModel model = NewGame(Investigator.InvestigatorID.PRIVATE_EYE);
        Investigator investigator = model.ActiveInvestigator;
        InventoryItem clue = Give(InventoryItem.GetClueToken());
        // Clues are counted by their summed uses, since Give joins a new clue to any clue already
        // held.
        int clues = Uses(investigator, InventoryItem.InventoryID.Clue);
        GameController game = PlayLocation(FirstLocation());
        game.locationPlay.RollDice();
        Scene.Frames(1f);

        OpenInventory(game);
        ItemInList(game, clue).Clicked();
        Scene.Frames(1f);
        DialogRerollController dialog = DialogViewController.Instance.dialogReRoll;
        Assert.True(dialog.gameObject.activeSelf);
        dialog.AllAvailableDice();
        List<Die> rolled = model.GetRollingDice();
        // Each result is set to EMPTY by hand so that every die must get a fresh result from the
        // re-roll. A die still EMPTY afterwards was not re-rolled.
        foreach (Die die in rolled) { die.Result = Die.DieResult.EMPTY; }
        dialog.ConfirmDialog();
        Scene.Frames(1f);

        // Without this check, an empty list would let the loop below pass without checking
        // anything.
        Assert.NotEmpty(rolled);
        foreach (Die die in rolled) { Assert.NotEqual(Die.DieResult.EMPTY, die.Result); }
        // Exactly one clue use is spent.
        Assert.Equal(clues - 1, Uses(investigator, InventoryItem.InventoryID.Clue));
        Assert.False(DialogViewController.Instance.DialogShowing());

        // A spent clue lets the Private Eye re-roll once more for free (the header's ability button)
        game.header.investigatorMiniView.buttonInvestigatorAbility.Press();
        Scene.Frames(1f);
        Assert.True(dialog.gameObject.activeSelf);
        dialog.AllAvailableDice();
        foreach (Die die in rolled) { die.Result = Die.DieResult.EMPTY; }
        dialog.ConfirmDialog();
        Scene.Frames(1f);
        foreach (Die die in rolled) { Assert.NotEqual(Die.DieResult.EMPTY, die.Result); }
        // The free re-roll spends no further clue, and afterwards no ability is left active.
        Assert.Equal(clues - 1, Uses(investigator, InventoryItem.InventoryID.Clue));
        Assert.Null(model.GetActiveInvestigatorAbility());
    }

    // J10: after a roll, a die dropped on a lock spell's dialog is held, one dropped on the shotgun's turns to
    // peril; both items are spent.
    [Fact]
    public void DieDroppedOnAnItemDialogIsHeldOrChanged()
    {
        GameModel model = NewGame(Investigator.InvestigatorID.PRIVATE_EYE);
        InventoryItem spell = Give(model.spellDeck.DrawCard(InventoryItem.InventoryID.Spell_EnchantWeapon));
        InventoryItem shotgun = Give(model.commonDeck.DrawCard(InventoryItem.InventoryID.Common_Shotgun));
        GameController game = PlayLocation(FirstLocation());
        game.locationPlay.RollDice();
        Scene.Frames(1f);

        OpenInventory(game);
        ItemInList(game, spell).Clicked();
        Scene.Frames(1f);
        DialogSpellLockController lockDialog = DialogViewController.Instance.dialogSpellLock;
        Assert.True(lockDialog.gameObject.activeSelf);
        // This is any die that is still rolling.
        DieView locked = RollingDieView(game, null);
        locked.dieInteractArea.Drop(lockDialog.dropTargets[0].gameObject);
        lockDialog.ConfirmDialog();
        Scene.Frames(1f);
        // The die dropped on the lock spell's target is now held, and the spell is spent.
        Assert.Equal(Die.DieState.Held, locked.ModelObject.State);
        Assert.DoesNotContain(spell, model.ActiveInvestigator.GetAllInventoryItems());

        OpenInventory(game);
        ItemInList(game, shotgun).Clicked();
        Scene.Frames(1f);
        DialogDieToSingleController sideDialog = DialogViewController.Instance.dialogDieToSpecific;
        Assert.True(sideDialog.gameObject.activeSelf);
        // Passing the held view makes sure a second, different die is changed.
        DieView changed = RollingDieView(game, locked);
        changed.dieInteractArea.Drop(sideDialog.dropTargets[0].gameObject);
        sideDialog.ConfirmDialog();
        Scene.Frames(1f);
        // The die dropped on the shotgun's target now shows peril.
        Assert.Equal(Die.DieResult.PERIL, changed.ModelObject.Result);
        Assert.DoesNotContain(shotgun, model.ActiveInvestigator.GetAllInventoryItems());
        Assert.False(DialogViewController.Instance.DialogShowing());
    }

    // J10: the Heal spell restores the stamina of the investigator picked in its dialog, where an unhurt one
    // cannot be picked; the pick previews the gain in a label that rises one unit from the stamina.
    [Fact]
    public void HealSpellRestoresTheChosenInvestigator()
    {
        GameModel model = NewGame(Investigator.InvestigatorID.PRIVATE_EYE, Investigator.InvestigatorID.DILETTANTE);
        InventoryItem heal = Give(model.spellDeck.DrawCard(InventoryItem.InventoryID.Spell_Heal));
        // The second investigator starts two stamina down, and the first is unhurt.
        Investigator wounded = model.GetAllInvestigators()[1];
        wounded.AffectStamina(-2);
        GameController game = PlayLocation(FirstLocation());

        OpenInventory(game);
        ItemInList(game, heal).Clicked();
        Scene.Frames(1f);
        DialogSelectInvestigatorController dialog = DialogViewController.Instance.dialogSelectInvestigator;
        Assert.True(dialog.gameObject.activeSelf);
        dialog.selections[0].buttonSelection.Press();
        // An unhurt investigator cannot be picked, so the press leaves it unselected.
        Assert.False(dialog.selections[0].GetSelected());
        dialog.selections[1].buttonSelection.Press();
        SpriteText stamina = dialog.selections[1].textStamina;
        // The stamina label is set to (2, 3, 0) so the gain label can be measured from it. After
        // 0.4 s the gain label keeps x = 2 to three places and has risen by between 0 and 1 unit.
        stamina.transform.localPosition = new Vector3(2f, 3f, 0f);
        dialog.OptionSelected();
        Scene.Frames(0.4f);
        SpriteText gain = null;
        foreach (SpriteText label in dialog.selections[1].GetComponentsInChildren<SpriteText>())
        {
            // The stamina label itself is left out, and the gain shows as "+2", the stamina that
            // was lost.
            if (label != stamina && label.Text == "+2") { gain = label; }
        }
        Assert.Equal(2f, gain.transform.localPosition.x, 3);
        Assert.InRange(gain.transform.localPosition.y, 3f, 4f);
        dialog.ConfirmDialog();
        Scene.Frames(1f);

        // Both lost points come back, so stamina is at its maximum.
        Assert.Equal(wounded.MaxStamina, wounded.CurrentStamina);
        Assert.DoesNotContain(heal, model.ActiveInvestigator.GetAllInventoryItems());
        Assert.False(DialogViewController.Instance.DialogShowing());
    }

    // J10, J13: Bind Monster defeats the monster at the location: its trophies fly to the investigator, and
    // leaving returns it to the cup.
    [Fact]
    public void BindMonsterDefeatsTheMonsterForItsTrophies()
    {
        GameModel model = NewGame(Investigator.InvestigatorID.PRIVATE_EYE);
        InventoryItem bind = Give(model.spellDeck.DrawCard(InventoryItem.InventoryID.Spell_BindMonster));
        // A random monster is placed, and the test plays at its location so the dialog offers that
        // monster.
        Monster monster = model.MonsterGetNewRandom();
        Location location = model.PlaceNewMonster(monster);
        GameController game = PlayLocation(location);
        game.locationPlay.RollDice();
        Scene.Frames(1f);
        Investigator investigator = model.ActiveInvestigator;

        OpenInventory(game);
        ItemInList(game, bind).Clicked();
        Scene.Frames(1f);
        DialogDefeatMonsterController dialog = DialogViewController.Instance.dialogSelectMonster;
        Assert.True(dialog.gameObject.activeSelf);
        Assert.Same(monster, dialog.taskMonster1.ModelObject);
        dialog.ConfirmDialog();
        // Three seconds let the defeat and the trophies' flight finish.
        Scene.Frames(3f);

        Assert.True(monster.IsPendingComplete);
        // The investigator started with no trophies, so the count equals the monster's trophy
        // value.
        Assert.Equal(monster.Trophy, investigator.Trophies);
        Assert.DoesNotContain(bind, investigator.GetAllInventoryItems());
        // Failing the location leaves it. The defeated monster is then gone from the location, and
        // none stays in play.
        model.CurrentLocationFail();
        Assert.DoesNotContain(monster, location.Tasks);
        Assert.Equal(0, model.GetNumberOfMonstersInPlay());
    }

    // J10: the Dilettante's ability button trades an item for the red and yellow dice, once; with the header's
    // input blocked it does nothing.
    [Fact]
    public void DilettanteTradesAnItemForTheRedAndYellowDice()
    {
        GameModel model = NewGame(Investigator.InvestigatorID.DILETTANTE);
        Investigator investigator = model.ActiveInvestigator;
        GameController game = PlayLocation(FirstLocation());
        UIButton ability = game.header.investigatorMiniView.buttonInvestigatorAbility;

        // This input state blocks the ability, so the press opens nothing.
        game.header.SetInputTaskSelected();
        ability.Press();
        Scene.Frames(1f);
        Assert.False(DialogViewController.Instance.DialogShowing());

        game.header.SetInputEnabled(true);
        ability.Press();
        Scene.Frames(1f);
        DialogDilletanteController dialog = DialogViewController.Instance.dialogDilletante;
        Assert.True(dialog.gameObject.activeSelf);
        // The item count is taken before the trade, which spends exactly one item.
        int items = investigator.GetAllInventoryItems().Count;
        dialog.ConfirmDialog();
        Scene.Frames(1f);

        Assert.Equal(items - 1, investigator.GetAllInventoryItems().Count);
        Assert.Equal(Die.DieState.Added, DieOfType(model, Die.DieType.Red).State);
        Assert.Equal(Die.DieState.Added, DieOfType(model, Die.DieType.Yellow).State);
        Assert.Null(model.GetActiveInvestigatorAbility());
        Assert.False(DialogViewController.Instance.DialogShowing());
    }

    // J11: the souvenir shop sells a clue for a trophy, the clue reaches the investigator and the clock
    // advances; too few trophies buy nothing.
    [Fact]
    public void ShopSellsAClueForATrophyAndTheTurnEnds()
    {
        GameModel model = NewGame(Investigator.InvestigatorID.PRIVATE_EYE);
        GameController game = StartGame();
        Investigator investigator = model.ActiveInvestigator;
        // Two trophies are too few for a unique item but enough for one clue.
        GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.TrophyCurrent, 2), model);
        int clues = Uses(investigator, InventoryItem.InventoryID.Clue);
        LocationPreviewView entrance = OpenEntrance(game);
        entrance.EntranceSouvenirsSelected();

        // Nothing is bought, so the trophies stay at 2 and the clock stays at 0.
        entrance.entranceShopView.PurchaseUnique();
        Scene.Frames(1f);
        Assert.Equal(2, investigator.Trophies);
        Assert.Equal(0, model.Clock.Value);

        // The trophy is taken at once (2 to 1), while the clue arrives only after the frames
        // below. By then the clock stands at 3.
        entrance.entranceShopView.PurchaseClueToken();
        Assert.Equal(1, investigator.Trophies);
        Assert.Equal(clues, Uses(investigator, InventoryItem.InventoryID.Clue));
        Scene.Frames(10f);
        Assert.Equal(clues + 1, Uses(investigator, InventoryItem.InventoryID.Clue));
        Assert.Equal(3, model.Clock.Value);
    }

    // J11: first aid heals stamina and sanity for 4 trophies; the lost and found's spin is free and gives its
    // prize (a clue with this seed).
    [Fact]
    public void FirstAidHealsBothAndTheSpinGivesAPrize()
    {
        GameModel model = NewGame(Investigator.InvestigatorID.PRIVATE_EYE);
        GameController game = StartGame();
        Investigator investigator = model.ActiveInvestigator;
        // Five trophies less four for first aid leaves 1.
        GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.TrophyCurrent, 5), model);
        investigator.AffectStamina(-2);
        investigator.AffectSanity(-1);

        OpenEntrance(game).entranceFirstAidView.LocationEntranceFullStaminaSanity();
        Scene.Frames(10f);
        Assert.Equal(1, investigator.Trophies);
        Assert.Equal(investigator.MaxStamina, investigator.CurrentStamina);
        Assert.Equal(investigator.MaxSanity, investigator.CurrentSanity);
        // One entrance action moves the clock from 0 to 3, and the spin below moves it on to 6.
        Assert.Equal(3, model.Clock.Value);

        int clues = Uses(investigator, InventoryItem.InventoryID.Clue);
        LocationPreviewView entrance = OpenEntrance(game);
        entrance.EntranceLostAndFoundSelected();
        // Seed 5 is set just before the spin, so its prize is a clue. The spin costs nothing, so
        // the trophies stay at 1.
        UnityEngine.Random.seed = 5;
        entrance.entranceLostAndFoundView.StartSpin();
        // Fourteen seconds let the spin stop and the prize arrive.
        Scene.Frames(14f);
        Assert.Equal(1, investigator.Trophies);
        Assert.Equal(clues + 1, Uses(investigator, InventoryItem.InventoryID.Clue));
        Assert.Equal(6, model.Clock.Value);
    }

    // A new game (dealt alike each time) with these investigators.
    static GameModel NewGame(params Investigator.InvestigatorID[] ids)
    {
        Scene.Clear();
        // Seed 7 deals the same game each time, so draws and results repeat.
        UnityEngine.Random.seed = 7;
        GameModel model = Scene.NewGame(ids);
        model.LocationLeave();
        return model;
    }

    static GameController StartGame()
    {
        GameController game = GameScene.Game();
        GameScene.Start(game);
        return game;
    }

    static Location FirstLocation()
    {
        foreach (Location location in GameModel.Instance.GetAvailableLocations())
        {
            if (location.ID != Location.LocationID.Entrance) { return location; }
        }
        // This gives null when only the entrance is available.
        return null;
    }

    // The game started, then the location picked on the map and played (its play button, which takes
    // the investigator there), its entry played out; the player has seen the video on playing one.
    static GameController PlayLocation(Location location)
    {
        GameOptions.Instance.HelpVideo4Watched = true;
        GameController game = StartGame();
        game.locationPick.LocationSelected(location);
        game.locationPick.LocationPlay();
        // Six seconds let the entry play out, and after that the location must be the active one.
        Scene.Frames(6f);
        Assert.Same(location, GameModel.Instance.ActiveLocation);
        return game;
    }

    // The entrance picked on the map and entered (its play button), which shows its preview.
    static LocationPreviewView OpenEntrance(GameController game)
    {
        foreach (Location location in GameModel.Instance.GetAvailableLocations())
        {
            // Only the entrance is selected, so play opens its preview, which must be visible
            // after 1 s.
            if (location.ID == Location.LocationID.Entrance) { game.locationPick.LocationSelected(location); }
        }
        game.locationPick.LocationPlay();
        Scene.Frames(1f);
        Assert.True(game.locationPick.previewView.IsVisible);
        return game.locationPick.previewView;
    }

    // What the header's inventory button calls.
    static void OpenInventory(GameController game)
    {
        game.header.ToggleInventoryList();
        Scene.Frames(0.5f);
    }

    static InventoryItemView ItemInList(GameController game, InventoryItem item)
    {
        UIScrollList list = game.header.investigatorMiniView.inventoryView.listItems;
        for (int i = 0; i < list.Count; i++)
        {
            InventoryItemView view = list.GetItem(i).gameObject.GetComponent<InventoryItemView>();
            // This gives null when the item is not listed, and the caller's Clicked then throws.
            if (view.Model == item) { return view; }
        }
        return null;
    }

    // The item added to the active investigator's inventory (joined to one it holds already).
    static InventoryItem Give(InventoryItem item)
    {
        Investigator investigator = GameModel.Instance.ActiveInvestigator;
        investigator.InventoryAdded(item);
        foreach (InventoryItem held in investigator.GetAllInventoryItems())
        {
            // This returns the held item with the same ID, which may be one the new item was
            // joined to, so tests must use the returned item, not the argument. It gives null if
            // no such item is held.
            if (held.ID == item.ID) { return held; }
        }
        return null;
    }

    static int Uses(Investigator investigator, InventoryItem.InventoryID id)
    {
        int uses = 0;
        foreach (InventoryItem held in investigator.GetAllInventoryItems())
        {
            // The uses of every held item with this ID are summed, so joined and separate items
            // count alike.
            if (held.ID == id) { uses += held.NumberUses; }
        }
        return uses;
    }

    // A die view showing a die still rolling, other than the one given.
    static DieView RollingDieView(GameController game, DieView other)
    {
        foreach (DieView view in game.locationPlay.diceView.diceViews)
        {
            // A view with no die is skipped, and the result is null when no other die is rolling.
            if (view != other && view.ModelObject != null && view.ModelObject.State == Die.DieState.Rolling) { return view; }
        }
        return null;
    }

    static Die DieOfType(GameModel model, Die.DieType type)
    {
        foreach (Die die in model.GetAllDice())
        {
            // This gives the first die of the type, or null when there is none.
            if (die.Type == type) { return die; }
        }
        return null;
    }
}
