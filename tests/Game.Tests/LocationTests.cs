using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LocationTests
{
    // J7: the pick view starts on the investigator's place, steps through the board both ways (wrapping), selects a
    // location with its die lock shown, and "play" makes it the active location. "Play" on the entrance enters
    // nothing but opens the entrance's shops, which the nameplate closes again.
    [Fact]
    public void PickingALocationEntersIt()
    {
        Scene.Clear();
        Location target = NewGameWith(Location.LocationID.DidYouHearThat);   // locks a green die
        GameModel model = GameModel.Instance;
        List<Location> board = model.GetAvailableLocations();                // the entrance first
        LocationPickViewController pick = PickScene();
        NameplateView nameplate = NameplateView.Instance;
        pick.SetActive(true);
        pick.LoadModel();
        // The pick view opens on the entrance, which is board[0], and its quick icon shows the
        // investigator there.
        Assert.Equal(board[0].Name, nameplate.textTitle.Text);
        Assert.Equal(new List<string> { "PrivateEye" }, QuickIcons(pick.smallView));

        // Playing the entrance moves no one: the state is Move and the investigator is still at
        // the entrance.
        pick.LocationPlay();
        Assert.Equal(GameModel.GameState.Move, model.State);
        Assert.Equal(Location.LocationID.Entrance, model.ActiveInvestigator.Location.ID);
        Assert.True(pick.previewView.IsVisible);
        Assert.True(pick.previewView.parentEntrance.activeSelf);
        nameplate.buttonNormal.Press();
        Assert.False(pick.previewView.IsVisible);

        // From the first location, Prev wraps round to the last one.
        pick.LocationPrev();
        Assert.Equal(board[board.Count - 1].Name, nameplate.textTitle.Text);
        // Two steps forward: the last wraps to board[0], then board[1].
        pick.LocationNext();
        pick.LocationNext();
        Assert.Equal(board[1].Name, nameplate.textTitle.Text);
        pick.LocationSelected(target);
        Assert.Equal(target.Name, nameplate.textTitle.Text);
        Assert.Equal(new List<string> { "DieLock_Green" }, QuickIcons(pick.smallView));

        // The entrance play above ran without a game controller; one is added, with its header,
        // before a real location is entered.
        GameController game = Scene.Add<GameController>(GameController.kTag);
        game.header = Scene.Header();
        pick.LocationPlay();
        Assert.Same(target, model.ActiveLocation);
        Assert.Same(target, model.ActiveInvestigator.Location);
        Assert.Equal(GameModel.GameState.LocationResolve_PreFirstRoll, model.State);
        // Once the location is entered, the play button stays disabled.
        Assert.False(pick.smallView.buttonPlay.controlIsEnabled);
    }

    // J7: the map shows a location's terror and monster together on its icon; a tap on the entrance before the
    // board is loaded selects nothing; the selector settles on the entrance; won locations, replaced on the board
    // time after time, give their spots back.
    [Fact]
    public void TheMapShowsTheBoardThroughWonLocations()
    {
        Scene.Clear();
        Location hallway = NewGameWith(Location.LocationID.HallwayOnFire);   // a terror effect
        GameModel model = GameModel.Instance;
        Assert.True(hallway.AssignMonsterToLocation(model.GetSpecificMonsterFromPool(Monster.MonsterID.CULTIST)));
        LocationPickViewController pick = PickScene();
        MapView map = pick.mapView;
        map.NewLocationSelected(map.entranceLocation);

        pick.SetActive(true);
        pick.LoadModel();
        Scene.Frames(1f);
        Assert.False(map.IsAnimating);
        Assert.Equal("Normal_TerrorMonster", MapViewOf(map, hallway).imageIcon.animationPlayed);

        // With twelve spots and six locations, six spots are free. Seven replacements are one more
        // than that, so the last location only finds a spot if won locations gave theirs back.
        for (int won = 0; won < 7; won++)      // twelve spots, six locations on the board
        {
            Location location = model.GetAvailableLocations().Find(l => l.ID != Location.LocationID.Entrance);
            model.PickLocationAsActive(location.ID);
            model.CurrentLocationSucceed();
            // Reloaded after each win so the map places the replacement location before the next
            // pass.
            pick.LoadModel();
        }
        foreach (Location location in model.GetAvailableLocations())
        {
            if (location.ID != Location.LocationID.Entrance) { Assert.NotNull(MapViewOf(map, location).MapLocation); }
        }
    }

    // J8: a task tapped before the first roll only brings up the roll-first warning; after the roll, dice dragged onto
    // the task count toward it (a die it cannot use is refused) and the last one needed completes it through the
    // model: those dice are used, the rest roll on, and the task's own cost (a sanity) is paid once.
    [Fact]
    public void PlayingALocationCompletesATaskWithDraggedDice()
    {
        Scene.Clear();
        Location location = NewGameWith(Location.LocationID.ATerribleDiscovery);   // 3 investigation and a terror (costs a sanity)
        GameModel model = GameModel.Instance;
        Investigator eye = model.ActiveInvestigator;
        int sanity = eye.CurrentSanity;
        LocationPlayViewController play = PlayScene(location);
        DialogViewController dialogs = DialogViewController.Instance;
        TaskView clueAndTerror = play.playView.taskViews[0];

        play.playView.Task1Tapped();
        Scene.Frames(1f);
        Assert.True(dialogs.dialogFirstRollWarning.gameObject.activeSelf);
        // a dialog queued behind it while the queue is paused waits, then shows once the queue runs again
        dialogs.ShowDialog(dialogs.dialogAssistWarning);
        dialogs.Paused = true;
        dialogs.dialogFirstRollWarning.ConfirmDialog();
        Scene.Frames(1f);
        Assert.False(dialogs.dialogAssistWarning.gameObject.activeSelf);
        dialogs.Paused = false;
        Scene.Frames(1f);
        Assert.True(dialogs.dialogAssistWarning.gameObject.activeSelf);
        dialogs.dialogAssistWarning.ConfirmDialog();
        Scene.Frames(1f);
        Assert.False(dialogs.DialogShowing());

        play.RollDice();
        Scene.Frames(1f);
        Assert.Equal(GameModel.GameState.LocationResolve_PostRoll, model.State);
        List<Die> dice = model.GetRollingDice();
        // The task needs 3 investigation and a terror. INVESTIGATION2 plus INVESTIGATION1 makes 3;
        // the LORE die fits nothing on it.
        SetFaces(dice, Die.DieResult.INVESTIGATION2, Die.DieResult.LORE, Die.DieResult.INVESTIGATION1, Die.DieResult.TERROR);

        Assert.False(DragOnto(play, dice[1], clueAndTerror));
        Assert.True(DragOnto(play, dice[0], clueAndTerror));
        Assert.True(DragOnto(play, dice[2], clueAndTerror));
        // The investigation is met (2 + 1 = 3) but the terror is not, so the task is still open.
        Assert.False(clueAndTerror.ModelObject.IsPendingComplete);
        Assert.True(DragOnto(play, dice[3], clueAndTerror));
        Assert.True(clueAndTerror.ModelObject.IsPendingComplete);
        // dice[1], the refused lore, is the only die still rolling.
        Assert.Equal(new List<Die.DieState> { Die.DieState.Used, Die.DieState.Rolling, Die.DieState.Used, Die.DieState.Used },
            dice.GetRange(0, 4).ConvertAll(d => d.State));

        // Three seconds let the completion play out. Only then is the sanity cost charged and the
        // state back to PreRoll.
        Scene.Frames(3f);
        Assert.Equal(sanity - 1, eye.CurrentSanity);
        Assert.Equal(GameModel.GameState.LocationResolve_PreRoll, model.State);
    }

    // J8: a die dropped on the portal is lost, and the terror die showing first makes the location's terror penalty
    // (a stamina) fly into the header; before the next roll a die dragged onto the investigator's assist spot is
    // focused: held through the roll with its face, and then spent on a task. At this strict-order location the
    // second task refuses dice while the first is open.
    [Fact]
    public void AFailedRollLosesADieAndAFocusedDieIsKept()
    {
        Scene.Clear();
        Location hallway = NewGameWith(Location.LocationID.HallwayOnFire);   // terror: lose a stamina; tasks: a peril, a peril, in order
        GameModel model = GameModel.Instance;
        Investigator eye = model.ActiveInvestigator;
        int stamina = eye.CurrentStamina;
        LocationPlayViewController play = PlayScene(hallway);
        play.assistParentView.prefabAssistView = AssistPrefab();

        play.RollDice();
        Scene.Frames(1f);
        List<Die> dice = model.GetRollingDice();
        SetFaces(dice, Die.DieResult.LORE, Die.DieResult.TERROR, Die.DieResult.PERIL, Die.DieResult.LORE);
        // Faces are LORE, TERROR, PERIL, LORE, so the terror showing triggers the stamina penalty
        // when the lost die ends the roll.
        ViewOf(play, dice[0]).dieInteractArea.Drop(play.diceView.diceActionView.dropView.gameObject);
        Scene.Frames(3f);
        Assert.Equal(Die.DieState.Lost, dice[0].State);
        Assert.Equal(stamina - 1, eye.CurrentStamina);
        Assert.Equal(GameModel.GameState.LocationResolve_PreRoll, model.State);

        AssistView assist = play.assistParentView.GetComponentsInChildren<AssistView>()[0];
        // Dropped before the roll, the die is held through it with its PERIL face and is not
        // rerolled.
        ViewOf(play, dice[2]).dieInteractArea.Drop(assist.dropTargetView.gameObject);
        play.RollDice();
        Scene.Frames(1f);
        Assert.Equal(Die.DieState.Held, dice[2].State);
        Assert.Equal(Die.DieResult.PERIL, dice[2].Result);
        // Once focused, the investigator leaves the list of those who can still be focused.
        Assert.DoesNotContain(eye, model.GetInvestigatorsAbleToBeFocused());

        // Hallway tasks go in strict order, so the second peril refuses the die while the first is
        // open.
        Assert.False(DragOnto(play, dice[2], play.playView.taskViews[1]));
        Assert.True(DragOnto(play, dice[2], play.playView.taskViews[0]));
        Assert.True(hallway.Tasks[0].IsPendingComplete);
        Assert.Equal(Die.DieState.Used, dice[2].State);
    }

    // J8: dice put on the assist spots of two investigators at the location (left there by their turns) before a
    // roll can each be dragged back to the dice.
    [Fact]
    public void DiceOnTwoAssistSpotsCanBeTakenBack()
    {
        Scene.Clear();
        Location location = NewGameWith(Location.LocationID.ATerribleDiscovery,
            Investigator.InvestigatorID.PRIVATE_EYE, Investigator.InvestigatorID.NUN, Investigator.InvestigatorID.PROFESSOR);
        GameModel model = GameModel.Instance;
        // All three investigators stand at the location, so the assist column shows three spots.
        foreach (Investigator investigator in model.GetAllInvestigators()) { investigator.MoveInvestigatorToLocation(location); }
        LocationPlayViewController play = PlayScene(location);
        play.assistParentView.prefabAssistView = AssistPrefab();
        play.RollDice();
        Scene.Frames(1f);
        List<Die> dice = model.GetRollingDice();
        // Losing a die ends this roll; as in the test above, the state goes back to PreRoll, when
        // dice can be put on assist spots.
        ViewOf(play, dice[0]).dieInteractArea.Drop(play.diceView.diceActionView.dropView.gameObject);
        Scene.Frames(3f);

        AssistView[] assists = play.assistParentView.GetComponentsInChildren<AssistView>();
        Assert.Equal(3, assists.Length);
        ViewOf(play, dice[1]).dieInteractArea.Drop(assists[0].dropTargetView.gameObject);
        ViewOf(play, dice[2]).dieInteractArea.Drop(assists[1].dropTargetView.gameObject);
        // A die on an assist spot can be dropped back onto the dice view.
        DieView back = ViewOf(play, dice[1]);
        back.dieInteractArea.Drop(play.diceView.gameObject);
        Assert.True(back.dieInteractArea.DropHandled);
    }

    // J8, J10: a die put toward a monster that Bind Monster then defeats goes back to the roll, and counts toward
    // another task.
    [Fact]
    public void ADieOnAMonsterBoundBySpellCountsTowardAnotherTask()
    {
        Scene.Clear();
        Location location = NewGameWith(Location.LocationID.ATerribleDiscovery);   // first task: 3 investigation and a terror
        GameModel model = GameModel.Instance;
        Monster ghoul = model.GetSpecificMonsterFromPool(Monster.MonsterID.GHOUL);    // 2 investigation
        Assert.True(location.AssignMonsterToLocation(ghoul));
        InventoryItem bind = model.spellDeck.DrawCard(InventoryItem.InventoryID.Spell_BindMonster);
        model.ActiveInvestigator.InventoryAdded(bind);
        LocationPlayViewController play = PlayScene(location);
        play.RollDice();
        Scene.Frames(1f);
        List<Die> dice = model.GetRollingDice();
        // The ghoul needs 2 investigation, so the INVESTIGATION1 die alone only counts toward it
        // and does not defeat it.
        SetFaces(dice, Die.DieResult.INVESTIGATION1, Die.DieResult.LORE);

        Assert.True(DragOnto(play, dice[0], TaskViewOf(play, ghoul)));
        play.CompleteTaskWithInventory(ghoul, bind);
        Scene.Frames(3f);
        Assert.True(ghoul.IsPendingComplete);
        // The die freed from the bound ghoul is taken by the first task, though one investigation
        // does not complete it.
        Assert.True(DragOnto(play, dice[0], TaskViewOf(play, location.Tasks[0])));
    }

    // J8: tapping a die that rolled wild opens the wild-die dialog (a plain die opens nothing); the face picked there
    // becomes the die's result, and the die then counts as that face on a task.
    [Fact]
    public void AWildDieCountsAsTheFacePicked()
    {
        Scene.Clear();
        Location gate = NewGameWith(Location.LocationID.GateToElsewhere);    // first task: a lore
        GameModel model = GameModel.Instance;
        LocationPlayViewController play = PlayScene(gate);
        DialogViewController dialogs = DialogViewController.Instance;
        DialogWildDieSelection wild = dialogs.dialogWildDie;
        wild.prefabSparkleBlast = Scene.Add<SparkleBlastView>().gameObject;
        // Wiring the lore option makes Press below select lore the way a tap would.
        Scene.Wire(wild.selectionLore, wild, "OptionSelected");
        play.diceView.prefabDieAddSparkleBlast = wild.prefabSparkleBlast;

        // Posted before the lookup below, which expects a red die among all the dice.
        GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.DieRed, 1), model);
        Die red = model.GetAllDice().Find(d => d.Type == Die.DieType.Red);
        // Rolls until the red die comes up wild. The assertion caps this at 100 rolls, so an
        // unlucky seed fails the test instead of hanging it.
        for (int roll = 0; !red.RolledWild; roll++)
        {
            Assert.True(roll < 100);
            play.RollDice();
            Scene.Frames(0.5f);
        }
        // A green die that did not roll wild; tapping it must open no dialog.
        Die plain = model.GetRollingDice().Find(d => d.Type == Die.DieType.Green);
        ViewOf(play, plain).Tapped();
        Scene.Frames(1f);
        Assert.False(dialogs.DialogShowing());

        ViewOf(play, red).Tapped();
        Scene.Frames(1f);
        Assert.True(wild.gameObject.activeSelf);
        wild.selectionLore.Press();
        // The confirm sets the chosen face as the die's result; the assert below checks LORE.
        wild.ConfirmDialog();
        Scene.Frames(1f);
        Assert.False(dialogs.DialogShowing());
        Assert.Equal(Die.DieResult.LORE, red.Result);

        Assert.True(DragOnto(play, red, play.playView.taskViews[0]));
        Assert.True(gate.Tasks[0].IsPendingComplete);
        Assert.Equal(Die.DieState.Used, red.State);
    }

    // J9: confirming the success dialog pays each reward through the header: trophies, clues, and a gate that the
    // model opens onto a new portal location; confirming twice pays once. Then the location is left as won.
    [Fact]
    public void ConfirmingTheSuccessDialogPaysTheRewards()
    {
        Scene.Clear();
        Location location = NewGameWith(Location.LocationID.GateToElsewhere);    // rewards: clue, gate, clue; 2 trophies
        GameModel model = GameModel.Instance;
        Investigator eye = model.ActiveInvestigator;
        int clues = Clues(eye);
        // Portals are counted before the rewards so the gate reward shows up as exactly one more.
        int portals = model.GetAvailableLocations().FindAll(l => l.IsOtherWorld).Count;
        DialogViewController dialogs = ResultScene();
        model.PickLocationAsActive(location.ID);

        DialogLocationSuccessController success = dialogs.dialogLocationSuccess;
        // The dialog gets the model's success notifications before it is shown.
        success.LoadModel(model.GetLocationSuccessNotifications());
        dialogs.ShowDialog(success);
        Scene.Frames(3f);
        success.ConfirmDialog();
        // The second confirm must pay nothing more: 2 trophies and 2 clues, not double.
        success.ConfirmDialog();
        Scene.Frames(3f);
        Assert.False(dialogs.DialogShowing());
        Assert.Equal(2, eye.Trophies);
        Assert.Equal(clues + 2, Clues(eye));
        Assert.Equal(portals + 1, model.GetAvailableLocations().FindAll(l => l.IsOtherWorld).Count);

        // Winning removes the location from the board, sends the investigator back to the entrance
        // and clears the active location.
        model.CurrentLocationSucceed();
        Assert.DoesNotContain(location, model.GetAvailableLocations());
        Assert.Equal(Location.LocationID.Entrance, eye.Location.ID);
        Assert.Null(model.ActiveLocation);
        Assert.Equal(GameModel.GameState.AdvanceClock, model.State);
    }

    // J9: confirming the failure dialog charges the penalties (two sanity, summed into one), and the failed location
    // stays on the board.
    [Fact]
    public void ConfirmingTheFailureDialogChargesThePenalties()
    {
        Scene.Clear();
        Location location = NewGameWith(Location.LocationID.ATerribleDiscovery);   // penalties: sanity -1, sanity -1
        GameModel model = GameModel.Instance;
        Investigator eye = model.ActiveInvestigator;
        int sanity = eye.CurrentSanity;
        DialogViewController dialogs = ResultScene();
        model.PickLocationAsActive(location.ID);

        DialogLocationFailController fail = dialogs.dialogLocationFail;
        fail.LoadModel(model.GetLocationFailNotifications());
        dialogs.ShowDialog(fail);
        Scene.Frames(3f);
        fail.ConfirmDialog();
        Scene.Frames(3f);
        Assert.False(dialogs.DialogShowing());
        Assert.Equal(sanity - 2, eye.CurrentSanity);

        object failed = null;
        // The listener is added before the failure call so it catches the notification's source.
        GameNotificationProcessor.Instance.AddEventListener(GameNotification.GameNotificationType.LocationFailure, delegate(GameNotification note) { failed = note.Source; });
        model.CurrentLocationFail();
        Assert.Same(location, failed);
        Assert.Contains(location, model.GetAvailableLocations());
        Assert.Null(model.ActiveLocation);
        Assert.Equal(GameModel.GameState.AdvanceClock, model.State);
    }

    // Task rules (issue 5): a roll that falls short completes nothing; one that meets the task completes it and uses
    // exactly the dice it needed, investigation points adding across dice (a four counting four); a die never meets
    // two requirements.
    [Fact]
    public void ARollCompletesATaskWithExactlyTheDiceItNeeds()
    {
        Scene.Clear();
        Location location = NewGameWith(Location.LocationID.ATerribleDiscovery);
        GameModel model = GameModel.Instance;
        model.PickLocationAsActive(location.ID);
        Task clueAndTerror = location.Tasks[0];     // 3 investigation and a terror
        Task twoLore = location.Tasks[1];           // a lore and a lore

        // With these faces there are only 2 investigation and a terror, short of 3. CompleteTask
        // returns null and leaves every die unused.
        List<Die> dice = Roll(Die.DieResult.INVESTIGATION2, Die.DieResult.TERROR, Die.DieResult.LORE, Die.DieResult.PERIL, Die.DieResult.WILD);
        Assert.Null(model.CompleteTask(clueAndTerror, model.GetAllDice()));
        Assert.False(clueAndTerror.IsPendingComplete);
        Assert.DoesNotContain(dice, d => d.State == Die.DieState.Used);
        // INVESTIGATION4 alone meets the 3 investigation, because one die can carry more points
        // than needed.
        SetFaces(dice, Die.DieResult.INVESTIGATION4, Die.DieResult.TERROR, Die.DieResult.PERIL, Die.DieResult.PERIL, Die.DieResult.PERIL);
        Assert.True(clueAndTerror.CanBeCompletedWithDice(model.GetAllDice()));     // four investigation on one die

        // INVESTIGATION2 plus INVESTIGATION1 makes 3, and one terror completes the task: three
        // dice used, while the LORE die and the other terror keep rolling.
        SetFaces(dice, Die.DieResult.INVESTIGATION2, Die.DieResult.TERROR, Die.DieResult.LORE, Die.DieResult.INVESTIGATION1, Die.DieResult.TERROR);
        List<Die> used = model.CompleteTask(clueAndTerror, model.GetAllDice());
        Assert.Equal(3, used.Count);
        Assert.True(clueAndTerror.IsPendingComplete);
        Assert.Equal(3, dice.FindAll(d => d.State == Die.DieState.Used).Count);
        Assert.Equal(Die.DieState.Used, dice[0].State);
        Assert.Equal(Die.DieState.Used, dice[3].State);
        Assert.Equal(Die.DieState.Rolling, dice[2].State);

        // Only one lore is left rolling, and the used dice cannot count again, so two lore cannot
        // be met yet.
        Assert.Null(model.CompleteTask(twoLore, model.GetAllDice()));
        Die leftTerror = dice.Find(d => d.State == Die.DieState.Rolling && d.Result == Die.DieResult.TERROR);
        leftTerror.Result = Die.DieResult.LORE;
        used = model.CompleteTask(twoLore, model.GetAllDice());
        Assert.Equal(2, used.Count);
        Assert.Contains(dice[2], used);
        Assert.Contains(leftTerror, used);
        // Both tasks of this location are complete now, so the location counts as complete.
        Assert.True(model.ActiveLocation.IsLocationComplete());
    }

    // Task rules (issue 5): a monster placed on a Partial slot carries the slot's uncovered requirements, must meet
    // them to be defeated, and gives them back when it leaves the location, the slot returning in its place.
    [Fact]
    public void AMonsterOnAPartialSlotCarriesItsUncoveredRequirementsUntilItLeaves()
    {
        Scene.Clear();
        GameModel model = Scene.NewGame(Investigator.InvestigatorID.PRIVATE_EYE);
        Location yuggoth = new LocationDeck().DrawPortal(Location.LocationID.Yuggoth);
        Task slot = yuggoth.Tasks[0];               // Partial: a peril (not covered by a monster) and a terror (covered)
        Monster byakhee = model.GetSpecificMonsterFromPool(Monster.MonsterID.BYAKHEE);   // a lore
        // On its own the byakhee asks for one lore.
        Assert.Single(byakhee.RequiredItems);

        Assert.True(yuggoth.AssignMonsterToLocation(byakhee));
        Assert.Same(byakhee, yuggoth.Tasks[0]);
        Assert.True(slot.IsCoveredByMonster);
        // The slot's uncovered peril is appended after the monster's lore: index 0 is the lore,
        // index 1 the peril.
        Assert.Equal(2, byakhee.RequiredItems.Count);
        Assert.Same(slot.RequiredItems[0], byakhee.RequiredItems[1]);

        List<Die> dice = Roll(Die.DieResult.LORE, Die.DieResult.TERROR, Die.DieResult.INVESTIGATION4, Die.DieResult.WILD, Die.DieResult.LORE);
        // There is no peril among these faces, and the unchosen WILD does not count as one, so the
        // byakhee cannot be defeated yet.
        Assert.Null(yuggoth.CompleteTaskWithDieRoll(byakhee, model.GetAllDice()));
        dice[4].Result = Die.DieResult.PERIL;
        // The dice come back in requirement order: the lore die first, then the new peril.
        Assert.Equal(new List<Die> { dice[0], dice[4] }, yuggoth.CompleteTaskWithDieRoll(byakhee, model.GetAllDice()));

        // Failing the location takes the monster off it. The slot returns uncovered, and the
        // byakhee drops back to its single lore and is no longer pending.
        yuggoth.LocationFailed();
        Assert.Same(slot, yuggoth.Tasks[0]);
        Assert.False(slot.IsCoveredByMonster);
        Assert.Single(byakhee.RequiredItems);
        Assert.False(byakhee.IsPendingComplete);

        // Discarding the location resets the monster twice over (Reset, then back to the pool): still one requirement.
        Assert.True(yuggoth.AssignMonsterToLocation(byakhee));
        // The reset and the pool return both remove the appended requirement, yet it is removed
        // only once: one requirement is left, and the slot keeps its two.
        yuggoth.ResetToDefaults();
        Assert.Single(byakhee.RequiredItems);
        Assert.Equal(2, slot.RequiredItems.Count);
    }

    // Monster rule: monsters defeated at a location without monster slots (both added after its tasks) all go back
    // to the cup when the location is left.
    [Fact]
    public void DefeatedMonstersAllLeaveWithTheLocation()
    {
        Scene.Clear();
        Location location = NewGameWith(Location.LocationID.ATerribleDiscovery);   // no monster slots
        GameModel model = GameModel.Instance;
        model.PickLocationAsActive(location.ID);
        Monster cultist = model.GetSpecificMonsterFromPool(Monster.MonsterID.CULTIST);   // a peril
        Monster maniac = model.GetSpecificMonsterFromPool(Monster.MonsterID.MANIAC);     // a peril
        Assert.True(location.AssignMonsterToLocation(cultist));
        Assert.True(location.AssignMonsterToLocation(maniac));

        // One peril per monster; a die already used does not count toward the second monster.
        Roll(Die.DieResult.PERIL, Die.DieResult.PERIL);
        Assert.NotNull(model.CompleteTask(cultist, model.GetAllDice()));
        Assert.NotNull(model.CompleteTask(maniac, model.GetAllDice()));
        model.CurrentLocationFail();
        Assert.DoesNotContain(cultist, location.Tasks);
        Assert.DoesNotContain(maniac, location.Tasks);
        // Defeated or not, no monster stays in play once the failed location is left.
        Assert.Equal(0, model.GetNumberOfMonstersInPlay());
    }

    // Task-order rule: at a strict-order location only the first open task takes a roll, until a mythos lets every
    // location's tasks be done in any order.
    [Fact]
    public void AnyOrderEffectOpensEveryTaskOfAStrictLocation()
    {
        Scene.Clear();
        Location hallway = NewGameWith(Location.LocationID.HallwayOnFire);    // a peril, a peril, in order
        GameModel model = GameModel.Instance;
        model.PickLocationAsActive(hallway.ID);
        Roll(Die.DieResult.PERIL, Die.DieResult.PERIL);
        // Both perils are rolled, yet the strict order offers only the first task.
        Assert.Equal(new List<Task> { hallway.Tasks[0] }, model.GetTasksAbleToCompleteWithRoll());

        // Posted with no source because it applies to every location.
        GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.GlobalLocationTasksAnyOrder), null);
        Assert.Equal(new List<Task> { hallway.Tasks[0], hallway.Tasks[1] }, model.GetTasksAbleToCompleteWithRoll());
    }

    // Terror rule: a rolled terror die fires the location's terror effect, but not at a location without one,
    // and not once a task was completed on that roll.
    [Fact]
    public void ATerrorDieFiresTheLocationsTerrorEffectUntilATaskIsCompleted()
    {
        Scene.Clear();
        Location hallway = NewGameWith(Location.LocationID.HallwayOnFire);    // terror: lose 1 stamina
        GameModel model = GameModel.Instance;
        model.PickLocationAsActive(hallway.ID);
        Assert.True(model.LocationHasTerrorEffect(hallway));

        List<Die> dice = Roll(Die.DieResult.PERIL, Die.DieResult.LORE, Die.DieResult.LORE, Die.DieResult.LORE, Die.DieResult.LORE);
        // No terror face is showing, so nothing fires.
        Assert.False(model.WillTerrorEffectFire());
        dice[1].Result = Die.DieResult.TERROR;
        Assert.True(model.WillTerrorEffectFire());
        List<GameNotification> penalties = model.TerrorEffectsToProcess();
        Assert.Single(penalties);
        Assert.Equal(GameNotification.GameNotificationType.StaminaCurrent, penalties[0].ID);
        // One notification: stamina -1, the hallway's terror penalty.
        Assert.Equal(-1, penalties[0].Data);

        // Uses the remaining PERIL die. After a task completes on this roll, the terror showing no
        // longer fires.
        Assert.NotNull(model.CompleteTask(hallway.Tasks[1], model.GetAllDice()));
        Assert.False(model.WillTerrorEffectFire());
        // A new roll lifts that: a terror fires again.
        Roll(Die.DieResult.TERROR, Die.DieResult.LORE, Die.DieResult.LORE, Die.DieResult.LORE);
        Assert.True(model.WillTerrorEffectFire());

        Location calm = model.GetAvailableLocations().Find(l => !model.LocationHasTerrorEffect(l) && l.ID != Location.LocationID.Entrance);
        model.PickLocationAsActive(calm.ID);
        // Only one die shows a terror and the rest are blank; this location has no terror effect,
        // so it still does not fire.
        Roll(Die.DieResult.TERROR);
        Assert.False(model.WillTerrorEffectFire());
    }

    // Die-lock rule: a location that locks a die keeps it out of every roll while the location is in play, through a
    // failed visit too, and frees it when the location is won.
    [Fact]
    public void ALocationsDieLockHoldsADieUntilTheLocationIsWon()
    {
        Scene.Clear();
        Location location = NewGameWith(Location.LocationID.DidYouHearThat);   // locks a green die
        GameModel model = GameModel.Instance;
        Assert.Equal(new List<Die.DieType> { Die.DieType.Green }, model.GetDieLocksForLocation(location));

        model.PickLocationAsActive(location.ID);
        model.RollDice();
        List<Die> locked = model.GetAllDice().FindAll(d => d.State == Die.DieState.Locked);
        Assert.Single(locked);
        Assert.Equal(Die.DieType.Green, locked[0].Type);
        // A locked die is not rolled, so it keeps a blank face while the other five roll.
        Assert.Equal(Die.DieResult.EMPTY, locked[0].Result);
        Assert.Equal(5, model.GetRollingDice().Count);

        model.CurrentLocationFail();
        model.PickLocationAsActive(location.ID);
        // Failing leaves the lock in place, and it still holds when the location is picked again.
        Assert.Equal(Die.DieState.Locked, locked[0].State);

        model.CurrentLocationSucceed();
        // Winning frees the lock, both on the location and on the dice.
        Assert.Empty(model.GetDieLocksForLocation(location));
        Assert.DoesNotContain(model.GetAllDice(), d => d.State == Die.DieState.Locked);
    }

    // ---- helpers ----

    // The assist spot's prefab: the view with its drop target beneath it and its sparkle.
    private static GameObject AssistPrefab()
    {
        AssistView assist = Scene.Add<AssistView>();
        assist.dropTargetView = Scene.Child<DieDropTargetView>(assist);
        assist.prefabSparkleBlast = Scene.Add<SparkleBlastView>().gameObject;
        return assist.gameObject;
    }

    private static TaskView TaskViewOf(LocationPlayViewController play, Task task)
    {
        foreach (TaskView view in play.playView.taskViews)
        {
            // Matched by reference to the model object; throws when no view shows the task.
            if (view.ModelObject == task) { return view; }
        }
        throw new InvalidOperationException("no view shows the task");
    }

    private static MapLocationView MapViewOf(MapView map, Location location)
    {
        foreach (MapLocationView view in map.GetComponentsInChildren<MapLocationView>())
        {
            if (view.ModelObject == location) { return view; }
        }
        return null;
    }

    private static DieView ViewOf(LocationPlayViewController play, Die die)
    {
        foreach (DieView view in play.diceView.diceViews)
        {
            if (view.ModelObject == die) { return view; }
        }
        throw new InvalidOperationException("no view shows the die");
    }

    // The scene's part for the play view, entered at the given location as the pick view and the game controller
    // leave it: the header, the dialogs, the dice book with eight dice, five task views with their icons, the info
    // pane and the assist column; then the view is set active, loaded, and its entry played out.
    private static LocationPlayViewController PlayScene(Location location)
    {
        CommonScene();
        NameplateView.Instance.tentacleView = Scene.Add<TentacleView>();
        NameplateView.Instance.tentacleView.tentacles = new List<PackedSprite>();
        Scene.Header();
        // Unpaused so queued dialogs show; while the queue is paused, a dialog waits behind it.
        Scene.Dialogs().Paused = false;
        TaskView.CreateLocationTaskIcons();
        GameOptions.Instance.HelpVideo4Watched = true;

        LocationPlayViewController play = Scene.Add<LocationPlayViewController>(LocationPlayViewController.kTag);
        play.diceView = Scene.Add<DiceView>();
        // Eight die views; ViewOf throws for a die that none of them shows.
        play.diceView.diceViews = new DieView[8];
        for (int i = 0; i < 8; i++)
        {
            play.diceView.diceViews[i] = Scene.Add<DieView>();
            play.diceView.diceViews[i].dieInteractArea.gameObject.AddComponent<DieDropHandler>();
        }
        play.diceView.diceActionView = Scene.Add<DiceActionView>();
        play.diceView.diceActionView.dropView = Scene.Add<DieDropTargetView>();

        play.playView = Scene.Add<LocationPlayView>();
        GameObject taskIcon = Scene.Add<TaskIconView>().gameObject;
        play.playView.taskViews = new TaskView[5];
        for (int i = 0; i < 5; i++) { play.playView.taskViews[i] = Scene.Task(taskIcon); }
        play.infoView = Scene.Add<LocationInfoView>();
        play.assistParentView = Scene.Add<AssistParentView>();
        // One short frame lets the added components start before a model is loaded into them.
        Scene.Frames(0.1f);

        // The location is made active and put on the nameplate before the view loads, as entering
        // it from the pick view would do.
        GameModel.Instance.PickLocationAsActive(location.ID);
        NameplateView.Instance.LoadLocation(location);
        play.SetActive(true);
        play.LoadModel();
        // Five seconds play out the entry animations before the test acts.
        Scene.Frames(5f);
        return play;
    }

    // Drags the die's view onto the task view and lets it go; true when the drop was taken.
    private static bool DragOnto(LocationPlayViewController play, Die die, TaskView task)
    {
        DieView view = ViewOf(play, die);
        view.dieInteractArea.Drop(task.gameObject);
        return view.dieInteractArea.DropHandled;
    }

    // The scene's part shared by the location views: audio, textures, and the nameplate with its toggle wired.
    private static void CommonScene()
    {
        Scene.Add<AudioManager>("AudioManager");
        Scene.Add<ResourceWrapper>();
        NameplateView nameplate = Scene.Add<NameplateView>("Nameplate");
        Scene.Wire(nameplate.buttonNormal, nameplate, "StateToggledNormal");
    }

    // The scene's part for the pick view: the map with its spawn points and location views, the small view with
    // its quick-icon prefab (inactive, as a prefab is), and the preview with the entrance panes.
    private static LocationPickViewController PickScene()
    {
        CommonScene();
        LocationPickViewController pick = Scene.Add<LocationPickViewController>(LocationPickViewController.kTag);
        pick.mapView = Scene.Map();

        pick.smallView = Scene.Add<LocationPickSmallView>();
        GameObject icon = new GameObject("icon");
        icon.transform.parent = pick.smallView.prefabQuickIcon.transform;
        icon.AddComponent<PackedSprite>();
        // The prefab stays inactive so QuickIcons, which counts only sprites active in the
        // hierarchy, never counts the prefab's own icon.
        pick.smallView.prefabQuickIcon.SetActive(false);

        pick.previewView = Scene.Add<LocationPreviewView>();
        pick.previewView.entranceFirstAidView = Scene.Add<EntranceFirstAidView>();
        pick.previewView.entranceShopView = Scene.Add<EntranceShopView>();
        pick.previewView.entranceLostAndFoundView = Scene.Add<EntranceLostAndFoundView>();
        pick.previewView.imagesInvestigators = Sprites(4);
        // One short frame lets the added components start.
        Scene.Frames(0.1f);
        return pick;
    }

    // The animations of the small view's quick icons in use.
    private static List<string> QuickIcons(LocationPickSmallView smallView)
    {
        List<string> shown = new List<string>();
        foreach (PackedSprite sprite in smallView.GetComponentsInChildren<PackedSprite>())
        {
            // Inactive icons are pooled leftovers, not shown ones, so they are skipped.
            if (sprite.gameObject.activeInHierarchy) { shown.Add(sprite.animationPlayed); }
        }
        return shown;
    }

    private static PackedSprite[] Sprites(int count)
    {
        PackedSprite[] sprites = new PackedSprite[count];
        for (int i = 0; i < count; i++) { sprites[i] = new GameObject("sprite" + i).AddComponent<PackedSprite>(); }
        return sprites;
    }

    // The scene's part for the result dialogs: the audio manager, the header the rewards fly into, and the dialog
    // manager with its dialogs, the result dialogs holding six result views. Runs a frame so that all start.
    private static DialogViewController ResultScene()
    {
        Scene.Add<AudioManager>("AudioManager");
        Scene.Header();
        DialogViewController dialogs = Scene.Dialogs();
        // Unpaused so the result dialogs show.
        dialogs.Paused = false;
        dialogs.dialogLocationSuccess.locationResults = ResultViews(6);
        dialogs.dialogLocationFail.locationResults = ResultViews(6);
        Scene.Frames(0.1f);
        return dialogs;
    }

    // Clue tokens held (they stack on one item).
    private static int Clues(Investigator investigator)
    {
        int clues = 0;
        foreach (InventoryItem item in investigator.GetAllInventoryItems())
        {
            // Clues stack on one item, so their uses are summed rather than the items counted.
            if (item.Type == InventoryItem.InventoryType.Clue) { clues += item.NumberUses; }
        }
        return clues;
    }

    private static ResultView[] ResultViews(int count)
    {
        ResultView[] views = new ResultView[count];
        for (int i = 0; i < count; i++) { views[i] = Scene.Add<ResultView>(); }
        return views;
    }

    // A new game for the Private Eye (or the team given) whose board holds the given location: the deck is
    // shuffled from seed 1 on until it is drawn.
    private static Location NewGameWith(Location.LocationID id, params Investigator.InvestigatorID[] team)
    {
        // Seeds are tried in order from 1, and the first whose board holds the location wins. The
        // same seed always gives the same board, so the test replays the same way each run.
        // Without a given team the Private Eye plays alone; after 999 seeds the helper throws
        // instead of looping forever.
        for (int seed = 1; seed < 1000; seed++)
        {
            UnityEngine.Random.seed = seed;
            Scene.NewGame(team.Length > 0 ? team : new Investigator.InvestigatorID[] { Investigator.InvestigatorID.PRIVATE_EYE });
            foreach (Location loc in GameModel.Instance.GetAvailableLocations())
            {
                if (loc.ID == id) { return loc; }
            }
        }
        throw new InvalidOperationException("no seed draws " + id);
    }

    // Rolls the dice pool, then sets the faces of the dice that rolled, in order; any further die shows a blank.
    private static List<Die> Roll(params Die.DieResult[] faces)
    {
        GameModel.Instance.RollDice();
        List<Die> rolled = GameModel.Instance.GetRollingDice();
        SetFaces(rolled, faces);
        return rolled;
    }

    private static void SetFaces(List<Die> dice, params Die.DieResult[] faces)
    {
        // Faces go to the dice in list order; dice past the end of the list get EMPTY, and extra
        // faces are ignored. For example, Roll(TERROR) with five dice rolling gives one terror and
        // four blanks, so nothing else can meet a task.
        for (int i = 0; i < dice.Count; i++) { dice[i].Result = i < faces.Length ? faces[i] : Die.DieResult.EMPTY; }
    }
}
