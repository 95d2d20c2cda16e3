/*
 * Drives the header view controller on a fresh game scene. Each test clears the scene, seeds a
 * Private Eye game that has left its location, then hands the header notifications or model
 * changes. It steps simulated time with Scene.Frames and checks labels, model counts and
 * callbacks. The waits are timed to land before and after a notification's flight, which shows
 * that posting waits for the animation to end. FlyingNotification picks out the view still
 * carrying a notification in mid-flight.
 */
using UnityEngine;
using Xunit;

public class HeaderTests
{
    // Header: a notification flies in, then is posted (the trophy reaches the investigator) and calls back once,
    // later; an elder sign (the first news of the Ancient One) and doom fly to the Ancient One.
    [Fact]
    public void NotificationFliesIntoTheHeaderThenIsPosted()
    {
        Scene.Clear();
        Scene.NewGame(Investigator.InvestigatorID.PRIVATE_EYE).LocationLeave();
        HeaderViewController header = GameScene.Header();
        Investigator investigator = GameModel.Instance.ActiveInvestigator;
        // Counts callback runs. Only the first notification passes a callback, so this must stay
        // at 1 to the end, which shows the callback runs once.
        int calls = 0;

        header.AnimateAndPostNotification(new GameNotification(GameNotification.GameNotificationType.TrophyCurrent, 2), new Vector2(10, 10), delegate { calls++; });
        // Nothing is posted at the call itself: the callback count and the trophies stay unchanged
        // until the flight ends.
        Assert.Equal(0, calls);
        Assert.Equal(0, investigator.Trophies);
        // 0.1 s is still mid-flight. The further 1 s (1.1 s in all) passes the end, when the
        // trophies go from 0 to 2 and the callback runs.
        Scene.Frames(0.1f);
        Assert.Equal(0, calls);
        Scene.Frames(1f);
        Assert.Equal(1, calls);
        Assert.Equal(2, investigator.Trophies);

        // the game controller hands the Ancient One's changes on to the header (the dialogs' setup left out)
        Scene.Add<DialogViewController>(DialogViewController.kTag).enabled = false;
        // Routes the model's elder sign change back to the header, so the elder sign posted below
        // reaches textElderSign through HandleEvent.
        GameNotificationProcessor.Instance.AddEventListener(GameNotification.GameNotificationType.AncientOneElderSignChanged, header.HandleEvent);
        header.AnimateAndPostNotification(new GameNotification(GameNotification.GameNotificationType.ElderSign, 1), new Vector2(10, 10), null);
        Scene.Frames(1.1f);
        Assert.Equal("1", header.ancientOneMiniView.textElderSign.Text);

        header.AnimateAndPostNotification(new GameNotification(GameNotification.GameNotificationType.Doom, 1), new Vector2(10, 10), null);
        // Stopping just past kHeaderNotificationPosDur catches the doom notification at the
        // Ancient One mini view's destination. Its x and y must match exactly.
        Scene.Frames(HeaderViewController.kHeaderNotificationPosDur + 0.05f);
        HeaderNotificationView flying = FlyingNotification();
        Assert.Equal(header.ancientOneMiniView.GetNotificationDestination().x, flying.transform.position.x);
        Assert.Equal(header.ancientOneMiniView.GetNotificationDestination().y, flying.transform.position.y);
        Scene.Frames(1f);
        Assert.Equal(1, GameModel.Instance.ActiveAncientOne.DoomCount);
        // Still 1, because the elder sign and doom notifications passed null.
        Assert.Equal(1, calls);
    }

    // J13: a Monster notification reaches the header, which places a drawn monster away from the investigator's
    // location and shows it appearing.
    [Fact]
    public void MonsterNotificationPlacesAMonsterAndShowsIt()
    {
        Scene.Clear();
        // A fixed seed makes the drawn monster and its placement repeat on each run.
        UnityEngine.Random.seed = 7;
        Scene.NewGame(Investigator.InvestigatorID.PRIVATE_EYE).LocationLeave();
        GameController game = GameScene.Game();
        GameScene.Start(game);
        GameModel model = GameModel.Instance;
        Location here = null;
        // Takes the first location reporting available monster tasks, else the second available
        // location. Either way, NotSame below checks that the monster lands somewhere else.
        foreach (Location location in model.GetAvailableLocations())
        {
            if (here == null && location.HasAvailableMonsterTasks()) { here = location; }
        }
        if (here == null) { here = model.GetAvailableLocations()[1]; }
        model.PickLocationAsActive(here.ID);

        game.header.AnimateAndPostNotification(new GameNotification(GameNotification.GameNotificationType.Monster), new Vector2(0, 0), null);
        // No monster is in play yet, since placing it waits for the notification's flight.
        Assert.Equal(0, model.GetNumberOfMonstersInPlay());
        Scene.Frames(2f);

        Assert.Equal(1, model.GetNumberOfMonstersInPlay());
        DialogMonsterAppears shown = DialogViewController.Instance.dialogMonsterAppears;
        Assert.True(shown.gameObject.activeSelf);
        // The dialog's task holds the model monster. The loop below finds the location whose tasks
        // contain it, and that location's name must be the one shown.
        Monster monster = (Monster)shown.monsterTask.ModelObject;
        Location destination = null;
        foreach (Location location in model.GetAvailableLocations())
        {
            if (location.Tasks.Contains(monster)) { destination = location; }
        }
        Assert.NotNull(destination);
        Assert.NotSame(here, destination);
        Assert.Equal(destination.Name, shown.textDestination.Text);

        // The dialog is confirmed after 2 s, and 3 s later no dialog may be showing.
        Scene.Frames(2f);
        shown.ConfirmDialog();
        Scene.Frames(3f);
        Assert.False(DialogViewController.Instance.DialogShowing());
    }

    // Header: stamina, sanity, doom, the clock and the bag show what the game controller hands on; the bag
    // button toggles the list unless input is blocked.
    [Fact]
    public void HeaderShowsTheGameAsItChanges()
    {
        Scene.Clear();
        UnityEngine.Random.seed = 7;
        Scene.NewGame(Investigator.InvestigatorID.PRIVATE_EYE).LocationLeave();
        GameModel model = GameModel.Instance;
        Investigator investigator = model.ActiveInvestigator;
        investigator.InventoryAdded(model.commonDeck.DrawCard(InventoryItem.InventoryID.Common_38Revolver));
        GameController game = GameScene.Game();
        GameScene.Start(game);
        InvestigatorHeaderView view = game.header.investigatorMiniView;

        investigator.AffectStamina(-2);
        investigator.AffectSanity(-1);
        // Doom and the clock advance are posted straight to the processor, with no flight. The 1.5
        // s wait gives the header's views time to show them.
        GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.Doom, 1), model);
        GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.ClockAdvance), model);
        Scene.Frames(1.5f);
        Assert.Equal((investigator.MaxStamina - 2).ToString(), view.textStamina.Text);
        Assert.Equal((investigator.MaxSanity - 1).ToString(), view.textSanity.Text);
        Assert.Equal("1", game.header.ancientOneMiniView.textDoom.Text);
        // The last argument compares the angle to 1 decimal place.
        Assert.Equal(270f, game.header.doomClockMiniView.imageDayNight.transform.localEulerAngles.z, 1);

        GameOptions.Instance.HelpVideo4Watched = true;
        foreach (Location location in model.GetAvailableLocations())
        {
            // Every non-entrance location is passed to LocationSelected before play.
            // HelpVideo4Watched is set above, as ItemTests' PlayLocation does before playing.
            if (location.ID != Location.LocationID.Entrance) { game.locationPick.LocationSelected(location); }
        }
        game.locationPick.LocationPlay();
        Scene.Frames(6f);
        Assert.Equal(InvestigatorHeaderView.InventoryBagState.Glowing, view.InventoryBag);
        view.buttonInvestigatorInventory.Press();
        Assert.True(view.inventoryView.Visible);
        view.buttonInvestigatorInventory.Press();
        Assert.False(view.inventoryView.Visible);
        // With the header's input off, a press must leave the closed list closed.
        game.header.SetInputEnabled(false);
        view.buttonInvestigatorInventory.Press();
        Assert.False(view.inventoryView.Visible);
    }

    static HeaderNotificationView FlyingNotification()
    {
        // Views with no ModelObject are skipped and the first live one found is returned, so at
        // the call above only the doom notification may be in flight. Gives null when none is
        // found.
        foreach (GameObject go in GameObject.Live())
        {
            HeaderNotificationView view = go.GetComponent<HeaderNotificationView>();
            if (view != null && view.ModelObject != null) { return view; }
        }
        return null;
    }
}
