using System;
using System.Collections.Generic;
using System.Reflection;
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
        for (int hour = 3; hour <= 9; hour += 3)
        {
            Post(GameNotification.GameNotificationType.ClockAdvance, 0);
        }
        Assert.Equal(9, model.Clock.Value);

        game.StartAdvanceClockSequence();
        game.StartAdvanceClockSequence();
        MidnightViewController midnight = game.midnightController;
        RunUntil(delegate { return midnight.IsVisible && midnight.buttonNext.gameObject.active; });
        Assert.Same(team[1], model.ActiveInvestigator);
        Assert.Equal(0, model.Clock.Value);
        Assert.True(model.IsMidnight);
        Assert.Same(model.mythosDeck.ThreeDoomMythos, model.ActiveMythos);

        midnight.NextSequence();
        DialogMonsterAppears monsterDialog = DialogViewController.Instance.dialogMonsterAppears;
        RunUntil(delegate { return monsterDialog.buttonConfirm.gameObject.active; });
        monsterDialog.ConfirmDialog();
        RunUntil(delegate { return midnight.IsVisible && midnight.buttonNext.gameObject.active; });
        Assert.Equal(3, model.ActiveAncientOne.DoomCount);
        midnight.NextSequence();
        RunUntil(delegate { return game.header.doomClockMiniView.buttonBG.controlIsEnabled; });

        Assert.False(model.IsMidnight);
        Assert.Same(team[1], model.ActiveInvestigator);
        foreach (Investigator investigator in team)
        {
            Assert.Equal(investigator.MaxSanity - 1, investigator.CurrentSanity);
        }
    }

    // J12: the doom clock moves 3 hours a turn and strikes midnight once, at twelve, then starts again.
    [Fact]
    public void TheDoomClockStrikesMidnightAtTwelve()
    {
        Scene.Clear();
        GameModel model = NewGame(Investigator.InvestigatorID.NUN);
        int midnights = 0;
        GameNotificationProcessor.Instance.AddEventListener(GameNotification.GameNotificationType.Midnight, delegate { midnights++; });

        List<int> hours = new List<int>();
        for (int turn = 0; turn < 5; turn++)
        {
            Post(GameNotification.GameNotificationType.ClockAdvance, 0);
            hours.Add(model.Clock.Value);
        }

        Assert.Equal(new int[] { 3, 6, 9, 0, 3 }, hours);
        Assert.Equal(1, midnights);
    }

    // J12: the genuineness check stays in force: a copy that is not genuine draws no mythos card (the
    // three-doom card each midnight); a genuine one draws the deck's next card.
    [Fact]
    public void OnlyAGenuineCopyDrawsMythosCards()
    {
        Scene.Clear();
        GameModel model = NewGame(Investigator.InvestigatorID.NUN);
        MythosCard top = model.mythosDeck.PeekNextCard();
        model.NextMythosCard();
        model.NextMythosCard();
        Assert.Same(model.mythosDeck.ThreeDoomMythos, model.ActiveMythos);
        Assert.Same(top, model.mythosDeck.PeekNextCard());

        iPhoneUtils.genuine = true;
        model = NewGame(Investigator.InvestigatorID.NUN);
        top = model.mythosDeck.PeekNextCard();
        model.NextMythosCard();
        Assert.Same(top, model.ActiveMythos);
        Assert.NotSame(model.mythosDeck.ThreeDoomMythos, model.ActiveMythos);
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

        first.AffectStamina(-99);
        Assert.Equal(0, first.CurrentStamina);
        Assert.Equal(Investigator.InvestigatorState.Deceased, first.Status);
        Assert.Empty(first.GetAllInventoryItems());
        RunUntil(delegate { return lostDialog.gameObject.active; });
        Assert.Equal(first.Name, lostDialog.textTitle.Text);
        RunUntil(delegate { return model.ActiveInvestigator == second && game.header.doomClockMiniView.buttonBG.controlIsEnabled; });
        Assert.Equal(3, model.Clock.Value);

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
        GameModel model = NewGame(Investigator.InvestigatorID.NUN, Investigator.InvestigatorID.PROFESSOR,
            Investigator.InvestigatorID.AUTHOR, Investigator.InvestigatorID.MAGICIAN);
        List<Investigator> team = new List<Investigator>(model.GetAllInvestigators());
        team[1].AffectSanity(-team[1].CurrentSanity);
        team[2].AffectStamina(-team[2].CurrentStamina);
        Investigator[] playable = new Investigator[] { team[0], team[3] };

        Assert.Equal(playable, model.GetAllPlayableInvestigators());
        model.PickLocationAsActive(Location.LocationID.Entrance);
        Assert.Equal(playable, model.GetInvestigatorsAbleToBeFocused());
        Assert.False(model.EffectHasImpact(new GameNotification(GameNotification.GameNotificationType.SanityAnyFull)));
        Assert.False(model.EffectHasImpact(new GameNotification(GameNotification.GameNotificationType.StaminaAnyFull)));
        team[3].AffectSanity(-1);
        Assert.True(model.EffectHasImpact(new GameNotification(GameNotification.GameNotificationType.SanityAnyFull)));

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
        Post(GameNotification.GameNotificationType.Doom, -1);
        Assert.Equal(0, azathoth.DoomCount);

        // a continued game one doom short of the end of the track (the doom count saved under AncientOne's key)
        PreviewLabs.PlayerPrefs.SetInt(AncientOne.kKeyID, (int)AncientOne.AncientOneID.Azathoth);
        PreviewLabs.PlayerPrefs.SetInt("ESAODoomQty", azathoth.DoomTrack.Count - 1);
        azathoth.Load();
        Post(GameNotification.GameNotificationType.Doom, 1);
        Assert.Equal(GameModel.GameOverReason.AzathothDefeat, model.EndReason);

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

        Post(GameNotification.GameNotificationType.ElderSign, azathoth.ElderSignMaxCount - 1);
        Scene.Frames(1f);
        Assert.False(victory.gameObject.active);

        Post(GameNotification.GameNotificationType.ElderSign, 1);
        Assert.Equal(GameModel.GameOverReason.ElderSignVictory, model.EndReason);
        RunUntil(delegate { return victory.gameObject.active; });
        RunUntil(delegate { return Application.loadedLevelName == "Results"; });
    }

    // A new game of the given investigators against Azathoth, as the menu starts it, with nothing left
    // listening from earlier games.
    private static GameModel NewGame(params Investigator.InvestigatorID[] ids)
    {
        GameNotificationProcessor.Instance.RemoveAllEventListeners();
        GameModel.Instance.StartNewGame(AncientOne.AncientOneID.Azathoth, new List<Investigator.InvestigatorID>(ids));
        return GameModel.Instance;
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
        for (int seed = 1; ; seed++)
        {
            UnityEngine.Random.seed = seed;
            NewGame(ids);
            List<Location> midnights = GameModel.Instance.GetLocationsWithMidnightEffects();
            if (midnightLocation == Location.LocationID.Entrance || (midnights.Count == 1 && midnights[0].ID == midnightLocation))
            {
                break;
            }
        }

        Scene.Add<ResourceWrapper>();
        Scene.Add<AudioManager>("AudioManager");
        Scene.Add<VideoCanvasView>(VideoCanvasView.kTag);
        NameplateView nameplate = Scene.Add<NameplateView>("Nameplate");
        nameplate.tentacleView = Scene.Add<TentacleView>();
        nameplate.tentacleView.tentacles = new List<PackedSprite>();

        HeaderViewController header = Scene.Add<HeaderViewController>(HeaderViewController.kTag);
        header.transitionBlinds = Scene.Add<TransitionBlindsView>();
        header.ancientOneMiniView = Scene.Add<AncientOneHeaderView>();
        header.ancientOneMiniView.progressDoom = Progress();
        header.ancientOneMiniView.progressElder = Progress();
        header.investigatorMiniView = Scene.Add<InvestigatorHeaderView>();
        header.investigatorMiniView.inventoryView = Scene.Add<InventoryListView>();
        header.investigatorMiniView.progressSanity = Progress();
        header.investigatorMiniView.progressStamina = Progress();
        header.doomClockMiniView = Scene.Add<DoomClockHeaderView>();
        header.dicePoolMiniView = Scene.Add<DicePoolHeaderView>();
        header.dicePoolMiniView.dieIndicators = new List<DieHeaderView>();
        header.prefabNotificationView = Scene.Add<HeaderNotificationView>();

        DialogViewController dialogs = Scene.Add<DialogViewController>(DialogViewController.kTag);
        foreach (FieldInfo field in typeof(DialogViewController).GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (typeof(DialogBase).IsAssignableFrom(field.FieldType))
            {
                // the dialogs wait hidden until they are shown
                GameObject go = new GameObject(field.Name);
                go.SetActive(false);
                Component dialog = go.AddComponent(field.FieldType);
                Scene.Fill(dialog);
                WithRenderers(dialog);
                field.SetValue(dialogs, dialog);
            }
        }

        TaskView monsterTask = Scene.Add<TaskView>();
        monsterTask.transform.parent = dialogs.dialogMonsterAppears.transform;
        monsterTask.taskIconLocations = new Transform[6];
        for (int i = 0; i < monsterTask.taskIconLocations.Length; i++)
        {
            GameObject spot = new GameObject("taskIcon" + i);
            spot.transform.parent = monsterTask.transform;
            monsterTask.taskIconLocations[i] = spot.transform;
        }
        monsterTask.prefabTaskIcon = Hidden<TaskIconView>().gameObject;
        monsterTask.icon.AddComponent<MeshRenderer>();
        dialogs.dialogMonsterAppears.monsterTask = monsterTask;

        LocationPickViewController pick = Scene.Add<LocationPickViewController>(LocationPickViewController.kTag);
        pick.smallView = Scene.Add<LocationPickSmallView>();
        pick.smallView.prefabQuickIcon = Prefab<UIButton, PackedSprite>();
        pick.previewView = Scene.Add<LocationPreviewView>();
        pick.previewView.entranceFirstAidView = Hidden<EntranceFirstAidView>();
        pick.previewView.entranceShopView = Hidden<EntranceShopView>();
        pick.previewView.entranceLostAndFoundView = Hidden<EntranceLostAndFoundView>();
        pick.mapView = Scene.Add<MapView>();
        pick.mapView.allSpawnLocations = new List<GameObject>();
        for (int i = 0; i < 12; i++)
        {
            GameObject spot = new GameObject("spawn" + i);
            spot.transform.parent = pick.mapView.transform;
            pick.mapView.allSpawnLocations.Add(spot);
        }
        pick.mapView.prefabLocation = Hidden<MapLocationView>();
        pick.mapView.prefabLocation.imageRings = new List<PackedSprite>();
        pick.mapView.entranceLocation = Scene.Add<MapLocationView>();
        pick.mapView.entranceLocation.imageRings = new List<PackedSprite>();
        WithRenderers(pick.mapView);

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
        for (int i = 0; i < 3; i++)
        {
            InvestigatorSelectView other = Scene.Add<InvestigatorSelectView>();
            other.progressSanity = Progress();
            other.progressStamina = Progress();
            midnight.otherInvestigatorViews.Add(other);
            midnight.effectViews.Add(Scene.Add<ResultView>());
        }
        WithRenderers(midnight);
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
        dialogs.dialogNewGame.ConfirmDialog();
        Scene.Frames(1f);
        return game;
    }

    // Runs frames until the condition holds (at most 20 seconds of game time).
    private static void RunUntil(Func<bool> condition)
    {
        float end = Time.time + 20f;
        while (!condition())
        {
            Assert.True(Time.time < end, "timed out");
            FrameLoop.Step();
        }
    }

    // A view on an object that is not active (a prefab, or a panel the scene holds hidden), its fields
    // filled before it wakes.
    private static T Hidden<T>() where T : MonoBehaviour
    {
        GameObject go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        T view = go.AddComponent<T>();
        Scene.Fill(view);
        return view;
    }

    // A progress circle whose sprite holds its frames (0% to 100%).
    private static CircularProgressView Progress()
    {
        CircularProgressView progress = Scene.Add<CircularProgressView>();
        progress.imageCircleIcon.animations = new UVAnimation[11];
        for (int i = 0; i < 11; i++)
        {
            progress.imageCircleIcon.animations[i] = new UVAnimation();
            progress.imageCircleIcon.animations[i].name = (i * 10).ToString();
        }
        return progress;
    }

    // The view's meshes as the scene holds them: each filter with its renderer.
    private static void WithRenderers(Component view)
    {
        foreach (FieldInfo field in view.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            MeshFilter mesh = field.GetValue(view) as MeshFilter;
            if (mesh != null) { mesh.gameObject.AddComponent<MeshRenderer>(); }
        }
    }

    // A prefab as the scene holds it (not active): a root with T and a child with TChild.
    private static GameObject Prefab<T, TChild>() where T : Component where TChild : Component
    {
        GameObject root = new GameObject("prefab" + typeof(T).Name);
        root.SetActive(false);
        root.AddComponent<T>();
        GameObject child = new GameObject(typeof(TChild).Name);
        child.transform.parent = root.transform;
        child.AddComponent<TChild>();
        return root;
    }
}
