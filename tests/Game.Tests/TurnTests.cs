using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TurnTests
{
    // J12: ending the turn (tapped twice) hands it on once; at nine the clock strikes midnight, the midnight
    // view deals the mythos (the three-doom card, the copy not being genuine) and each location's midnight
    // effect, and the next investigator's turn goes on.
    [Fact]
    public void EndOfTurnAtNineStrikesMidnight()
    {
        GameController game = StartGameScene(Location.LocationID.DontFallAsleep,
            Investigator.InvestigatorID.NUN, Investigator.InvestigatorID.PROFESSOR, Investigator.InvestigatorID.AUTHOR);
        GameModel model = GameModel.Instance;
        List<Investigator> team = model.GetAllInvestigators();
        // Three advances of 3 hours take the clock from 0 through 3 and 6 to 9.
        for (int hour = 3; hour <= 9; hour += 3)
        {
            Post(GameNotification.GameNotificationType.ClockAdvance, 0);
        }
        Assert.Equal(9, model.Clock.Value);

        // Called twice, like a double tap. The turn must still pass only once: team[1], not
        // team[2], is active after.
        game.StartAdvanceClockSequence();
        game.StartAdvanceClockSequence();
        MidnightViewController midnight = game.midnightController;
        RunUntil(delegate { return midnight.IsVisible && midnight.buttonNext.gameObject.active; });
        Assert.Same(team[1], model.ActiveInvestigator);
        Assert.Equal(0, model.Clock.Value);
        Assert.True(model.IsMidnight);
        // Expects iPhoneUtils.genuine to be false here, so midnight deals the three-doom card and
        // not the deck's top card.
        Assert.Same(model.mythosDeck.ThreeDoomMythos, model.ActiveMythos);

        midnight.NextSequence();
        DialogMonsterAppears monsterDialog = DialogViewController.Instance.dialogMonsterAppears;
        // The midnight sequence waits on the monster dialog until it is confirmed.
        RunUntil(delegate { return monsterDialog.buttonConfirm.gameObject.active; });
        monsterDialog.ConfirmDialog();
        RunUntil(delegate { return midnight.IsVisible && midnight.buttonNext.gameObject.active; });
        // The three-doom card takes the doom from 0 to 3.
        Assert.Equal(3, model.ActiveAncientOne.DoomCount);
        midnight.NextSequence();
        // The doom clock button in the header is enabled again once midnight is over and play goes
        // on.
        RunUntil(delegate { return game.header.doomClockMiniView.buttonBG.controlIsEnabled; });

        Assert.False(model.IsMidnight);
        Assert.Same(team[1], model.ActiveInvestigator);
        foreach (Investigator investigator in team)
        {
            // The one sanity each investigator loses comes from the only midnight location in
            // play, dealt by StartGameScene.
            Assert.Equal(investigator.MaxSanity - 1, investigator.CurrentSanity);
        }
    }

    // J12: the doom clock moves 3 hours a turn and strikes midnight once, at twelve, then starts again.
    [Fact]
    public void TheDoomClockStrikesMidnightAtTwelve()
    {
        Scene.Clear();
        GameModel model = Scene.NewGame(Investigator.InvestigatorID.NUN);
        int midnights = 0;
        GameNotificationProcessor.Instance.AddEventListener(GameNotification.GameNotificationType.Midnight, delegate { midnights++; });

        List<int> hours = new List<int>();
        for (int turn = 0; turn < 5; turn++)
        {
            Post(GameNotification.GameNotificationType.ClockAdvance, 0);
            hours.Add(model.Clock.Value);
        }

        // 9 + 3 wraps to 0, not 12. Midnight is posted only on that wrap, so five advances give
        // one midnight.
        Assert.Equal(new int[] { 3, 6, 9, 0, 3 }, hours);
        Assert.Equal(1, midnights);
    }

    // J12: the genuineness check stays in force: a copy that is not genuine draws no mythos card (the
    // three-doom card each midnight); a genuine one draws the deck's next card.
    [Fact]
    public void OnlyAGenuineCopyDrawsMythosCards()
    {
        Scene.Clear();
        GameModel model = Scene.NewGame(Investigator.InvestigatorID.NUN);
        // Before any draw the active mythos is the empty card, whose title is the empty string.
        Assert.Same(model.mythosDeck.EmptyMythosCard, model.ActiveMythos);
        Assert.Equal(string.Empty, model.ActiveMythos.ImmediateTitle);
        MythosCard top = model.mythosDeck.PeekNextCard();
        // Two draws with a copy that is not genuine. The deck's top card stays the same, so
        // nothing is taken from it.
        model.NextMythosCard();
        model.NextMythosCard();
        Assert.Same(model.mythosDeck.ThreeDoomMythos, model.ActiveMythos);
        Assert.Same(top, model.mythosDeck.PeekNextCard());

        // Set before the new game so the new model draws from the deck.
        iPhoneUtils.genuine = true;
        model = Scene.NewGame(Investigator.InvestigatorID.NUN);
        top = model.mythosDeck.PeekNextCard();
        model.NextMythosCard();
        Assert.Same(top, model.ActiveMythos);
        Assert.NotSame(model.mythosDeck.ThreeDoomMythos, model.ActiveMythos);
    }

    // J2 rules: a new game against Yig keeps Yig's extra-terror effect; an Ancient One pulled from the pool
    // leaves it.
    [Fact]
    public void YigKeepsItsEffectAndAPulledAncientOneLeavesThePool()
    {
        Scene.Clear();
        // StartNewGame is called on the model directly, with no listeners left from earlier tests.
        GameNotificationProcessor.Instance.RemoveAllEventListeners();
        GameModel model = GameModel.Instance;
        model.StartNewGame(AncientOne.AncientOneID.Yig, new List<Investigator.InvestigatorID> { Investigator.InvestigatorID.NUN });
        Assert.Equal(AncientOne.AncientOneID.Yig, model.ActiveAncientOne.ID);
        Assert.NotNull(model.GetActiveGlobalEffect(GlobalEffect.GlobalEffectType.AllMonsterHaveExtraTerror));

        AncientOnePool pool = new AncientOnePool();
        AncientOne yig = pool.PullAncientOne(AncientOne.AncientOneID.Yig);
        Assert.DoesNotContain(yig, pool.GetAllAncientOnes());
        // A pulled Ancient One can't be pulled again: the second pull gives null.
        Assert.Null(pool.PullAncientOne(AncientOne.AncientOneID.Yig));
    }

    // J14: an investigator losing the last stamina (a wound beyond it stops at 0) is shown lost and the
    // turn passes on; when the last one goes insane every investigator is lost and the game goes to "Results".
    [Fact]
    public void LosingEveryInvestigatorEndsTheGame()
    {
        GameController game = StartGameScene(Investigator.InvestigatorID.NUN, Investigator.InvestigatorID.PROFESSOR);
        GameModel model = GameModel.Instance;
        Investigator first = model.GetAllInvestigators()[0];
        Investigator second = model.GetAllInvestigators()[1];
        DialogInvestigatorDeadController lostDialog = DialogViewController.Instance.dialogInvestigatorDead;

        // A wound of 99 is beyond any stamina. Stamina stops at 0, and the death also empties the
        // inventory.
        first.AffectStamina(-99);
        Assert.Equal(0, first.CurrentStamina);
        Assert.Equal(Investigator.InvestigatorState.Deceased, first.Status);
        Assert.Empty(first.GetAllInventoryItems());
        RunUntil(delegate { return lostDialog.gameObject.active; });
        Assert.Equal(first.Name, lostDialog.textTitle.Text);
        RunUntil(delegate { return model.ActiveInvestigator == second && game.header.doomClockMiniView.buttonBG.controlIsEnabled; });
        // The lost investigator's turn still ends, so the clock moves one turn, 0 to 3.
        Assert.Equal(3, model.Clock.Value);

        // Brings sanity to exactly 0.
        second.AffectSanity(-second.CurrentSanity);
        Assert.Equal(Investigator.InvestigatorState.Insane, second.Status);
        RunUntil(delegate { return Application.loadedLevelName == "Results"; });
        Assert.Equal(GameModel.GameOverReason.AllDeadDefeat, model.EndReason);
    }

    // Issue 3: GameModel lets only Playable investigators take a turn, focus or be healed; an insane and a
    // deceased one are skipped.
    [Fact]
    public void OnlyPlayableInvestigatorsTakeTurnsFocusOrAreHealed()
    {
        Scene.Clear();
        GameModel model = Scene.NewGame(Investigator.InvestigatorID.NUN, Investigator.InvestigatorID.PROFESSOR,
            Investigator.InvestigatorID.AUTHOR, Investigator.InvestigatorID.MAGICIAN);
        List<Investigator> team = new List<Investigator>(model.GetAllInvestigators());
        // Sanity at 0 makes team[1] insane. Stamina at 0 makes team[2] deceased.
        team[1].AffectSanity(-team[1].CurrentSanity);
        team[2].AffectStamina(-team[2].CurrentStamina);
        Investigator[] playable = new Investigator[] { team[0], team[3] };

        Assert.Equal(playable, model.GetAllPlayableInvestigators());
        model.PickLocationAsActive(Location.LocationID.Entrance);
        Assert.Equal(playable, model.GetInvestigatorsAbleToBeFocused());
        // All playable investigators are at full, so neither heal has an effect. The insane and
        // deceased ones are not counted.
        Assert.False(model.EffectHasImpact(new GameNotification(GameNotification.GameNotificationType.SanityAnyFull)));
        Assert.False(model.EffectHasImpact(new GameNotification(GameNotification.GameNotificationType.StaminaAnyFull)));
        team[3].AffectSanity(-1);
        Assert.True(model.EffectHasImpact(new GameNotification(GameNotification.GameNotificationType.SanityAnyFull)));

        // From team[0], the turn skips team[1] and team[2] to team[3], then wraps round to
        // team[0].
        model.NextInvestigator();
        Assert.Same(team[3], model.ActiveInvestigator);
        model.NextInvestigator();
        Assert.Same(team[0], model.ActiveInvestigator);
    }

    // J15: the doom that fills the track (one taken away when there is none leaves it at 0) awakens
    // Azathoth, who devours the investigators and ends the game on "Results".
    [Fact]
    public void AFullDoomTrackAwakensAzathothAndEndsTheGame()
    {
        StartGameScene(Investigator.InvestigatorID.NUN, Investigator.InvestigatorID.PROFESSOR);
        GameModel model = GameModel.Instance;
        AncientOne azathoth = model.ActiveAncientOne;
        // Taking doom away at 0 leaves the count at 0, never below.
        Post(GameNotification.GameNotificationType.Doom, -1);
        Assert.Equal(0, azathoth.DoomCount);

        // a continued game one doom short of the end of the track (the doom count saved under AncientOne's key)
        PreviewLabs.PlayerPrefs.SetInt(AncientOne.kKeyID, (int)AncientOne.AncientOneID.Azathoth);
        // Puts the doom one short of the end of the track, so the next doom fills it.
        PreviewLabs.PlayerPrefs.SetInt("ESAODoomQty", azathoth.DoomTrack.Count - 1);
        azathoth.Load();
        Post(GameNotification.GameNotificationType.Doom, 1);
        Assert.Equal(GameModel.GameOverReason.AzathothDefeat, model.EndReason);
        // The game ends at once, before any dialog is shown, and the state moves to the Ancient
        // One battle.
        Assert.Equal(GameModel.GameState.AncientOneBattle_PreRoll, model.State);

        RunUntil(delegate { return DialogViewController.Instance.dialogAncientOneAwake.gameObject.active; });
        RunUntil(delegate { return Application.loadedLevelName == "Results"; });
        foreach (Investigator investigator in model.GetAllInvestigators())
        {
            Assert.Equal(Investigator.InvestigatorState.Deceased, investigator.Status);
        }
    }

    // J16: elder signs up to the Ancient One's count (one lost when there is none leaves 0) win the game:
    // the victory dialog plays and the game goes to "Results".
    [Fact]
    public void EnoughElderSignsWinTheGame()
    {
        StartGameScene(Investigator.InvestigatorID.NUN, Investigator.InvestigatorID.PROFESSOR);
        GameModel model = GameModel.Instance;
        AncientOne azathoth = model.ActiveAncientOne;
        DialogElderSignVictory victory = DialogViewController.Instance.dialogVictory;
        Post(GameNotification.GameNotificationType.ElderSign, -1);
        Assert.Equal(0, azathoth.ElderSignCount);

        // One elder sign short of the count. A second of frames shows that no victory dialog
        // appears.
        Post(GameNotification.GameNotificationType.ElderSign, azathoth.ElderSignMaxCount - 1);
        Scene.Frames(1f);
        Assert.False(victory.gameObject.active);

        Post(GameNotification.GameNotificationType.ElderSign, 1);
        Assert.Equal(GameModel.GameOverReason.ElderSignVictory, model.EndReason);
        RunUntil(delegate { return victory.gameObject.active; });
        RunUntil(delegate { return Application.loadedLevelName == "Results"; });
    }

    private static void Post(GameNotification.GameNotificationType type, int data)
    {
        GameNotificationProcessor.Instance.PostNotification(new GameNotification(type, data), null);
    }

    // The game scene as the level holds it: the game controller with the header, the location views,
    // the midnight view and the dialogs; a new game with the given investigators; frames run until the
    // game controller has started the game.
    private static GameController StartGameScene(params Investigator.InvestigatorID[] ids)
    {
        return StartGameScene(Location.LocationID.Entrance, ids);
    }

    // The same, with the given location among those with a midnight effect in play, and no other (the
    // location deck is shuffled: the first seed that deals it).
    private static GameController StartGameScene(Location.LocationID midnightLocation, params Investigator.InvestigatorID[] ids)
    {
        Scene.Clear();
        Application.LoadLevel("Game");
        // Seeds are tried from 1 upward with no limit. The loop ends only when the deal matches,
        // and Entrance accepts any deal. Each try starts a new game.
        for (int seed = 1; ; seed++)
        {
            // Set before the new game so the location shuffle is the same for the same seed.
            UnityEngine.Random.seed = seed;
            Scene.NewGame(ids);
            List<Location> midnights = GameModel.Instance.GetLocationsWithMidnightEffects();
            // A deal matches only when the chosen location is the one location with a midnight
            // effect.
            if (midnightLocation == Location.LocationID.Entrance || (midnights.Count == 1 && midnights[0].ID == midnightLocation))
            {
                break;
            }
        }

        Scene.Services();
        NameplateView nameplate = Scene.Add<NameplateView>("Nameplate");
        nameplate.tentacleView = Scene.Add<TentacleView>();
        nameplate.tentacleView.tentacles = new List<PackedSprite>();

        HeaderViewController header = Scene.Header();
        DialogViewController dialogs = Scene.Dialogs();
        TaskView monsterTask = Scene.Task(Scene.Hidden<TaskIconView>().gameObject);
        monsterTask.transform.parent = dialogs.dialogMonsterAppears.transform;
        dialogs.dialogMonsterAppears.monsterTask = monsterTask;

        LocationPickViewController pick = Scene.Add<LocationPickViewController>(LocationPickViewController.kTag);
        pick.smallView = Scene.Add<LocationPickSmallView>();
        pick.smallView.prefabQuickIcon = Prefab<UIButton, PackedSprite>();
        pick.previewView = Scene.Add<LocationPreviewView>();
        pick.previewView.entranceFirstAidView = Scene.Hidden<EntranceFirstAidView>();
        pick.previewView.entranceShopView = Scene.Hidden<EntranceShopView>();
        pick.previewView.entranceLostAndFoundView = Scene.Hidden<EntranceLostAndFoundView>();
        pick.mapView = Scene.Map();

        LocationPlayViewController play = Scene.Add<LocationPlayViewController>();
        play.diceView = Scene.Add<DiceView>();
        play.diceView.diceViews = new DieView[0];
        play.diceView.diceActionView = Scene.Add<DiceActionView>();
        play.diceView.diceActionView.dropView = Scene.Add<DieDropTargetView>();
        play.playView = Scene.Add<LocationPlayView>();
        play.playView.taskViews = new TaskView[0];
        play.assistParentView = Scene.Add<AssistParentView>();

        MidnightViewController midnight = Scene.Add<MidnightViewController>();
        midnight.otherInvestigatorViews = new List<InvestigatorSelectView>();
        midnight.effectViews = new List<ResultView>();
        // Three slots, enough for the other three investigators in the four-investigator games
        // these tests set up.
        for (int i = 0; i < 3; i++)
        {
            InvestigatorSelectView other = Scene.Add<InvestigatorSelectView>();
            other.progressSanity = Scene.ProgressCircle();
            other.progressStamina = Scene.ProgressCircle();
            midnight.otherInvestigatorViews.Add(other);
            midnight.effectViews.Add(Scene.Add<ResultView>());
        }
        Scene.WithRenderers(midnight);
        // The midnight view shares the header's notification prefab.
        midnight.prefabNotificationView = header.prefabNotificationView;

        GameController game = Scene.Add<GameController>(GameController.kTag);
        game.header = header;
        game.locationPick = pick;
        game.locationPlay = play;
        game.midnightController = midnight;

        // The game controller starts the game once the frame rate has been steady for 60 frames,
        // and shows the new game's dialog, which the player closes.
        Scene.Frames(4f);
        Assert.True(dialogs.dialogNewGame.gameObject.activeSelf);
        // Closing the new game's dialog lets the first turn begin.
        dialogs.dialogNewGame.ConfirmDialog();
        Scene.Frames(1f);
        return game;
    }

    // Runs frames until the condition holds (at most 20 seconds of game time).
    private static void RunUntil(Func<bool> condition)
    {
        // Measured in game time, which only FrameLoop.Step moves forward.
        float end = Time.time + 20f;
        while (!condition())
        {
            // The assert is inside the loop, so a condition that never holds fails the test
            // instead of hanging it.
            Assert.True(Time.time < end, "timed out");
            FrameLoop.Step();
        }
    }

    // A prefab as the scene holds it (not active): a root with T and a child with TChild.
    private static GameObject Prefab<T, TChild>() where T : Component where TChild : Component
    {
        GameObject root = new GameObject("prefab" + typeof(T).Name);
        // Deactivated before the components are added, so they don't wake until an active copy is
        // made. The child is inactive with the root.
        root.SetActive(false);
        root.AddComponent<T>();
        GameObject child = new GameObject(typeof(TChild).Name);
        child.transform.parent = root.transform;
        child.AddComponent<TChild>();
        return root;
    }
}
