/*
 * Drives the main menu through its flows, pressing its buttons and dropping investigators as a
 * player would, then checks the game model, the leaderboard, options, audio and the loaded level
 * name. Each menu test starts from MainMenu, which rebuilds a fresh scene, wires child views into
 * the controller and activates it last. Singletons such as GameModel, ScoreKeeper, Leaderboard and
 * GameOptions carry state between steps inside a test, so each test sets or resets the parts it
 * checks. Describe turns a game model into one string so that a saved game and its reload can be
 * compared whole.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenuTests
{
    // J2: investigators dragged onto two of the four slots start a new game with them (not before one is picked).
    [Fact]
    public void PickedInvestigatorsStartANewGame()
    {
        // MainMenu clears the scene first, so nothing from an earlier test reaches this one.
        MenuSystemViewController menu = MainMenu();
        MenuInvestigatorPickView pick = menu.investigatorPanelView;
        MainMenuDialog dialog = menu.dialogMainMenu;
        // An elder sign is scored before the game starts, so the zero in-game score asserted at
        // the end shows that starting a new game resets the score.
        ScoreKeeper.Instance.ProcessNotification(new GameNotification(GameNotification.GameNotificationType.ElderSign, 1));
        menu.ShowInvestigatorPanel();
        Scene.Frames(0.1f);
        // a result view shows the first rewards for as many images as it has
        List<InventoryItem.InventoryType> items = new List<InventoryItem.InventoryType> { InventoryItem.InventoryType.Clue,
            InventoryItem.InventoryType.Spell, InventoryItem.InventoryType.CommonItem, InventoryItem.InventoryType.UniqueItem };
        // Four reward types go to a view that MainMenu built with three images, so no image may
        // stay hidden when there are more rewards than images.
        pick.startingItems.LoadModel(items);
        Assert.DoesNotContain(pick.startingItems.imageRewards, delegate(PackedSprite image) { return image.IsHidden(); });

        // Start is pressed while no slot holds an investigator, and the dialog must not show the
        // continue text yet.
        pick.buttonStart.Press();
        Scene.Frames(0.6f);
        string continueText = Localization.GetString(Localization.StringKey.UI_MenuInvestigatorPanelView_ContinueDialog_Text);
        Assert.NotEqual(continueText, dialog.textDescription.Text);

        // The IDs are read from the buttons before dropping, so the team order can be checked
        // against the slots. Button 2 goes to slot 0 and button 0 to slot 1, so the expected team
        // is first then second, whatever the button order.
        Investigator.InvestigatorID first = pick.investigatorButtons[2].ModelID;
        Investigator.InvestigatorID second = pick.investigatorButtons[0].ModelID;
        pick.investigatorButtons[2].buttonSelected.Drop(pick.pickedInvestigators[0].gameObject);
        pick.investigatorButtons[0].buttonSelected.Drop(pick.pickedInvestigators[1].gameObject);
        Assert.Equal(first, pick.pickedInvestigators[0].ModelID);
        pick.buttonStart.Press();
        Scene.Frames(0.6f);
        // Only after two slots are filled does Start bring up the continue dialog, and confirming
        // it starts the game.
        Assert.Equal(continueText, dialog.textDescription.Text);
        dialog.buttonConfirm.Press();
        Scene.Frames(2f);

        GameModel model = GameModel.Instance;
        Assert.Equal("IntroNew", Application.loadedLevelName);
        List<Investigator> team = model.GetAllInvestigators();
        // The team must follow slot order, and the first slot's investigator becomes the active
        // one.
        Assert.Equal(new[] { first, second }, new[] { team[0].ID, team[1].ID });
        Assert.Equal(2, team.Count);
        Assert.Same(team[0], model.ActiveInvestigator);
        foreach (Investigator investigator in team)
        {
            // A new investigator's inventory holds exactly its starting items, and every
            // investigator starts at the entrance.
            Assert.Equal(investigator.StartingItems.Count, investigator.GetAllInventoryItems().Count);
            Assert.Equal(Location.LocationID.Entrance, investigator.Location.ID);
        }
        Assert.Equal(AncientOne.AncientOneID.Azathoth, model.ActiveAncientOne.ID);
        // These values describe the new game's starting board: seven locations open, the clock at
        // zero, dice in the pool and the state set to Move.
        Assert.Equal(7, model.GetAvailableLocations().Count);
        Assert.Equal(0, model.Clock.Value);
        Assert.NotEmpty(model.GetAllDice());
        Assert.Equal(0, ScoreKeeper.Instance.CalculateInGameScore());
        Assert.Equal(GameModel.GameState.Move, model.State);
    }

    // J3: the game saved when a turn's investigator is shown comes back whole through the main menu's continue.
    [Fact]
    public void SavedGameContinuesFromTheMainMenu()
    {
        MenuSystemViewController menu = MainMenu();
        GameModel model = GameModel.Instance;
        Assert.False(model.GameStateInProgress());
        // The game is started on the model directly rather than through the menu, so the menu's
        // continue path is the only thing under test.
        model.StartNewGame(AncientOne.AncientOneID.Azathoth, new List<Investigator.InvestigatorID> { Investigator.InvestigatorID.NUN, Investigator.InvestigatorID.PRIVATE_EYE });
        Investigator active = model.ActiveInvestigator;
        // Stamina, sanity, trophies, doom, elder signs and the clock are all moved away from their
        // start values, so that Describe can detect a field the save fails to keep.
        active.AffectStamina(-1);
        active.AffectSanity(-2);
        GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.TrophyCurrent, 3), model);
        model.DebugAddDoomTrack();
        model.DebugAddElderSign();
        model.DebugAdvanceDoomClock();
        Location haunted = model.PlaceNewMonster();
        Assert.NotNull(haunted);
        // a second monster there, after the first, which was just defeated (a defeated monster is not kept)
        Task defeated = haunted.Tasks.Find(delegate(Task t) { return t is Monster; });
        Assert.True(haunted.AssignMonsterToLocation(model.MonsterGetNewRandom()));
        defeated.IsPendingComplete = true;
        int score = ScoreKeeper.Instance.CalculateInGameScore();
        // The snapshot and score are taken before the save happens. Everything done after the save
        // must therefore be lost on reload.
        string before = Describe(model);

        // Showing the turn dialog for the active investigator is the step that saves. It needs the
        // header in the scene, and it is destroyed right after Show, so only the save it made
        // remains.
        Scene.Add<HeaderViewController>(HeaderViewController.kTag);
        DialogNewInvestigator turn = Scene.Add<DialogNewInvestigator>();
        Scene.WithRenderers(turn);
        turn.LoadModel(active);
        turn.Show();
        UnityEngine.Object.Destroy(turn.gameObject);
        Assert.True(model.GameStateInProgress());

        // unsaved progress, then the game is left; the tutorial was seen, so Play offers to continue
        model.DebugAddElderSign();
        model.EndCurrentGame();
        // With the first help video marked watched, Play offers to continue instead of the
        // tutorial, and confirming the dialog loads the saved game.
        GameOptions.Instance.HelpVideo1Watched = true;
        menu.mainPanelView.ButtonPlayPressed();
        Scene.Frames(0.6f);
        menu.dialogMainMenu.buttonConfirm.Press();
        Scene.Frames(1.5f);

        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.Equal(before, Describe(model));
        Assert.Equal(score, ScoreKeeper.Instance.CalculateInGameScore());
    }

    // J4: the options turn music and effects off (kept in the prefs), reset the tutorials and send to "Verify".
    [Fact]
    public void OptionsTurnSoundOffResetTutorialsAndRedownload()
    {
        MenuSystemViewController menu = MainMenu();
        AudioManager audio = AudioManager.Instance;
        // A clip is given to the music source and played, so that turning music off can be shown
        // to stop playback and not just to set a flag.
        audio.sourceMusic.clip = new AudioClip();
        audio.sourceMusic.Play();
        menu.mainPanelView.ButtonOptionsPressed();
        Scene.Frames(1f);
        MenuOptionsView options = menu.mainPanelView.optionsView;
        // The toggles and buttons are wired by method name to the options view, so Press calls
        // those handlers.
        Scene.Wire(options.toggleMusic, options, "ToggleMusic");
        Scene.Wire(options.toggleSFx, options, "ToggleSFx");
        Scene.Wire(options.buttonResetTutorials, options, "ResetTutorials");
        Scene.Wire(options.buttonRedownloadCache, options, "RedownloadCache");
        Assert.Equal(0, options.toggleMusic.StateNum);

        options.toggleMusic.Press();
        options.toggleSFx.Press();
        Assert.False(audio.MusicEnabled);
        Assert.False(audio.sourceMusic.isPlaying);
        Assert.False(audio.SFxEnabled);
        // The read falls back to 1, so a 0 can only come from the toggle having written the pref.
        Assert.Equal(0, PreviewLabs.PlayerPrefs.GetInt("OptionMusicOn", 1));
        Assert.Equal(0, PreviewLabs.PlayerPrefs.GetInt("SFxOn", 1));
        // Showing the view again reads the settings back, and state 1 on both toggles means off.
        options.Show();
        Assert.Equal(1, options.toggleMusic.StateNum);
        Assert.Equal(1, options.toggleSFx.StateNum);
        options.toggleMusic.Press();
        Assert.True(audio.MusicEnabled);
        // This time the fallback is 0, so a 1 shows the pref was written back as on.
        Assert.Equal(1, PreviewLabs.PlayerPrefs.GetInt("OptionMusicOn", 0));

        GameOptions.Instance.HelpVideo1Watched = true;
        GameOptions.Instance.HelpVideo4Watched = true;
        options.buttonResetTutorials.Press();
        Assert.False(GameOptions.Instance.HelpVideo1Watched);
        Assert.False(GameOptions.Instance.HelpVideo4Watched);

        // Quality is set to high first, so the empty URL after the redownload press shows the
        // setting was cleared.
        ResourceWrapper.SetResourceQualitySetting(ResourceWrapper.ResourceQualitySetting.HIGH);
        options.buttonRedownloadCache.Press();
        Assert.Equal(string.Empty, ResourceWrapper.GetURLForResourceSetting());
        Assert.True(ResourceVerificationController.ClearCacheBeforeDownloading);
        Assert.Equal("Verify", Application.loadedLevelName);
    }

    // J5: the scores view lists the leaderboard; a cancelled reset keeps it, a confirmed one puts the defaults back.
    [Fact]
    public void ScoresShowTheLeaderboardAndResetIt()
    {
        MenuSystemViewController menu = MainMenu();
        MenuScoresView scores = menu.mainPanelView.scoresView;
        // The leaderboard is reset, given one 700-point entry and saved, so the first row must
        // show it and the tenth row must carry rank "10)".
        Leaderboard.Instance.ResetLeaderboard();
        Leaderboard.Instance.AddEntry(700, "Ada");
        Leaderboard.Instance.Save();

        menu.mainPanelView.ButtonScoresSelected();
        Assert.Equal("Ada", scores.scoreViews[0].textName.Text);
        Assert.Equal("700", scores.scoreViews[0].textPts.Text);
        Assert.Equal("10)", scores.scoreViews[9].textRank.Text);

        scores.ShowResetDialog();
        Scene.Frames(0.6f);
        // A cancelled reset must leave the saved entry first. The confirmed reset further down
        // replaces the list with the default top entry at 0 points.
        menu.dialogMainMenu.buttonCancel.Press();
        Scene.Frames(1f);
        Assert.Equal("Ada", Leaderboard.Instance.GetEntries()[0].name);

        scores.ShowResetDialog();
        Scene.Frames(0.6f);
        menu.dialogMainMenu.buttonConfirm.Press();
        Scene.Frames(1f);
        Assert.Equal("Joe Diamond", scores.scoreViews[0].textName.Text);
        Assert.Equal("0", scores.scoreViews[0].textPts.Text);
        Assert.Equal("Joe Diamond", Leaderboard.Instance.GetEntries()[0].name);
    }

    // J5 rule: entries stay ten, highest first, a new score goes above an equal one, one below all is left out.
    [Fact]
    public void LeaderboardKeepsTenBestInOrder()
    {
        Scene.Clear();
        Leaderboard board = Leaderboard.Instance;
        // A reset fills the board with ten default entries, which is why the count is 10 after
        // three additions. The adds are B 50, then A 90, then C 50, giving A, C, B: A tops 90 and
        // C, added later, goes above the equal B. The default entries follow.
        board.ResetLeaderboard();
        board.AddEntry(50, "B");
        board.AddEntry(90, "A");
        board.AddEntry(50, "C");
        List<Leaderboard.LeaderboardEntry> entries = board.GetEntries();
        Assert.Equal(10, entries.Count);
        Assert.Equal(new[] { "A", "C", "B", "Joe Diamond" }, new[] { entries[0].name, entries[1].name, entries[2].name, entries[3].name });
        Assert.Equal("Carolyn Fern", entries[9].name);
        // The 50 entries sit at 1-based positions 2 and 3, and a new 50 would land above both, at
        // position 2.
        Assert.Equal(2, board.GetRankingForScore(50));

        // Ten entries of 100 fill the whole board, so 99 ranks below all of them and gets -1. The
        // entry is not added and the count stays ten.
        for (int i = 0; i < 10; i++) { board.AddEntry(100, "Top" + i); }
        board.AddEntry(99, "Late");
        Assert.Equal(-1, board.GetRankingForScore(99));
        Assert.DoesNotContain(board.GetEntries(), delegate(Leaderboard.LeaderboardEntry e) { return e.name == "Late"; });
        Assert.Equal(10, board.GetEntries().Count);

        // A save followed by a load must keep the order, with the last 100 entry, Top9, first.
        board.Save();
        board.Load();
        Assert.Equal("Top9", board.GetEntries()[0].name);
    }

    // J6: the main panel, shown again, wipes off to the right; credits show the version, a how-to-play video is
    // marked watched and played, the help guide opens behind a wipe that comes to the centre and fades out, and
    // the in-game video dialog plays its video; the guide's previous topic stops at the first.
    [Fact]
    public void CreditsHowToPlayHelpGuideAndVideoTutorials()
    {
        MenuSystemViewController menu = MainMenu();
        MenuMainPanelView main = menu.mainPanelView;
        iPhoneUtils.moviesPlayed.Clear();
        GameOptions.Instance.HelpVideo2Watched = false;
        GameOptions.Instance.HelpVideo3Watched = false;
        // The wipe panel ends at x 40 when the main panel is shown. Showing it twice checks that a
        // second show ends in the same place.
        Vector3 wipeRight = new Vector3(40f, 0f, 1.01f);
        menu.ShowMainPanel();
        Scene.Frames(0.6f);
        Assert.Equal(wipeRight, menu.imageWipePanel.transform.localPosition);
        menu.ShowMainPanel();
        Scene.Frames(0.6f);
        Assert.Equal(wipeRight, menu.imageWipePanel.transform.localPosition);

        main.ButtonCreditsSelected();
        Scene.Frames(0.1f);
        Assert.True(main.creditsView.gameObject.activeSelf);
        Assert.Contains(Localization.kVersionNumber, main.creditsView.textCopyright.Text);

        main.ButtonHelpPressed();
        Scene.Frames(1.5f);
        MenuHowToPlayView howTo = main.howToPlayView;
        // The list of movies played was cleared at the start, so this video is index 0. Its file
        // is es_h2p3.mp4 under the persistent data path, and playing it marks video 3 as watched.
        howTo.Button3Selected();
        howTo.PlaySelectedVideo();
        Scene.Frames(5f);
        Assert.True(GameOptions.Instance.HelpVideo3Watched);
        Assert.Equal(Application.persistentDataPath + "/es_h2p3.mp4", iPhoneUtils.moviesPlayed[0]);

        main.ButtonHelpGuideSelected();
        Scene.Frames(1f);
        // After the help guide opens, the wipe sits at the centre, fully transparent and inactive.
        Assert.Equal(new Vector3(0f, 0f, 1.01f), menu.imageWipePanel.transform.localPosition);
        Assert.Equal(0f, menu.imageWipePanel.color.a);
        Assert.False(menu.imageWipePanel.gameObject.activeSelf);
        HelpViewController help = menu.helpPanel;
        // The guide opens on topic 0 of 62, where the previous button is hidden.
        Assert.Equal(62, help.listTableOfContents.Count);
        Assert.Equal(0, help.CurrentHelpIndex);
        Assert.True(help.buttonPrev.IsHidden());
        help.NextTopic();
        Scene.Frames(0.1f);
        Assert.Equal(1, help.CurrentHelpIndex);
        // Two previous presses from topic 1 must stop at 0 and not go below it.
        help.PrevTopic();
        help.PrevTopic();
        Scene.Frames(0.1f);
        Assert.Equal(0, help.CurrentHelpIndex);

        // In the game the dialog manager takes the dialog's end; its Start (the other dialogs' setup) is left out.
        Scene.Add<DialogViewController>(DialogViewController.kTag).enabled = false;
        DialogVideoTutorial tutorial = Scene.Add<DialogVideoTutorial>();
        // Loading video 2 and showing it marks that video watched and titles the dialog with the
        // map string. Confirming plays es_h2p2.mp4 as the second movie.
        tutorial.LoadModel(VideoCanvasView.VideoType.HowToPlay2);
        tutorial.Show();
        Assert.True(GameOptions.Instance.HelpVideo2Watched);
        Assert.Equal(Localization.GetString(Localization.StringKey.UI_DialogVideo_Map), tutorial.textTitle.Text);
        tutorial.ConfirmDialog();
        Scene.Frames(5f);
        Assert.Equal(Application.persistentDataPath + "/es_h2p2.mp4", iPhoneUtils.moviesPlayed[1]);
    }

    // Menu rule: the Ancient One panel shows each Ancient One's attack requirements on its task icons.
    [Fact]
    public void AncientOnePanelShowsEachAttack()
    {
        MainMenu();
        // LoadView starts at Azathoth, and each ShowNextAO call moves to the next Ancient One in
        // turn.
        MenuAncientOnePanelView panel = GameScene.Make<MenuAncientOnePanelView>();
        panel.LoadView();                 // Azathoth: no attack task
        Assert.False(panel.taskIconTray.activeSelf);

        panel.ShowNextAO();               // Cthulhu: a terror, a lore, a peril
        Assert.Equal(AncientOne.AncientOneID.Cthulhu, panel.GetAncientOne().ID);
        Assert.Equal(new[] { "Terror", "Lore", "Peril" }, new[] { panel.taskIcons[0].imageIcon.animationPlayed,
            panel.taskIcons[1].imageIcon.animationPlayed, panel.taskIcons[2].imageIcon.animationPlayed });

        panel.ShowNextAO();               // Hastur: investigation (as many as it takes), a lore, a terror
        Assert.Equal("Investigation", panel.taskIcons[0].imageIcon.animationPlayed);
        // The X count marks an investigation requirement with no fixed number.
        Assert.Equal("X", panel.taskIcons[0].textCount.Text);
    }

    // The MainMenu scene: resources, audio, the video canvas, the menu controller with its main panel
    // (options, scores, credits, how to play), the investigator pick panel, its dialog and the help guide.
    // The controller's Awake uses its inspector fields, so they are filled before it wakes, as in Unity.
    private static MenuSystemViewController MainMenu()
    {
        // Clearing the scene and removing every notification listener keeps views from an earlier
        // test from reacting to this test's notifications.
        Scene.Clear();
        GameNotificationProcessor.Instance.RemoveAllEventListeners();
        Scene.Add<ResourceWrapper>();
        // Frames run after ResourceWrapper is added and before the other services are added.
        Scene.Frames(0.05f);
        Scene.Add<AudioManager>("AudioManager");
        Scene.Add<VideoCanvasView>(VideoCanvasView.kTag);

        MenuMainPanelView main = Scene.Add<MenuMainPanelView>();
        main.optionsView = Scene.Child<MenuOptionsView>(main);
        main.scoresView = Scene.Child<MenuScoresView>(main);
        main.scoresView.scoreViews = new List<MenuScoreItemView>();
        // Ten score rows, to match the ten entries a leaderboard holds.
        for (int i = 0; i < 10; i++) { main.scoresView.scoreViews.Add(Scene.Child<MenuScoreItemView>(main.scoresView)); }
        main.creditsView = Scene.Child<MenuCreditsView>(main);
        main.howToPlayView = Scene.Child<MenuHowToPlayView>(main);

        MenuInvestigatorPickView pick = Scene.Add<MenuInvestigatorPickView>();
        pick.progressSanity = Scene.Child<CircularProgressView>(pick);
        pick.progressStamina = Scene.Child<CircularProgressView>(pick);
        pick.startingItems = Scene.Child<LocationResultView>(pick);
        // Three reward images. The pick test loads four rewards into them.
        pick.startingItems.imageRewards = new PackedSprite[] { Scene.Child<PackedSprite>(pick.startingItems), Scene.Child<PackedSprite>(pick.startingItems), Scene.Child<PackedSprite>(pick.startingItems) };
        pick.poolTarget = Scene.Child<MenuInvestigatorPickPoolTargetView>(pick);
        pick.investigatorButtons = new List<MenuInvestigatorPickDragView>();
        // Five draggable investigator buttons and four drop slots. Tests index buttons 0 and 2 and
        // slots 0 and 1.
        for (int i = 0; i < 5; i++) { pick.investigatorButtons.Add(Scene.Child<MenuInvestigatorPickDragView>(pick)); }
        pick.pickedInvestigators = new List<MenuInvestigatorPickDropTargetView>();
        for (int i = 0; i < 4; i++) { pick.pickedInvestigators.Add(Scene.Child<MenuInvestigatorPickDropTargetView>(pick)); }
        // Start is wired to StartButtonPressed, and the dialog buttons to their confirm and cancel
        // handlers, so Press in the tests reaches them.
        Scene.Wire(pick.buttonStart, pick, "StartButtonPressed");

        MainMenuDialog dialog = Scene.Add<MainMenuDialog>();
        Scene.Wire(dialog.buttonConfirm, dialog, "DialogConfirmed");
        Scene.Wire(dialog.buttonCancel, dialog, "DialogCancelled");

        HelpViewController help = Scene.Add<HelpViewController>();
        help.prefabListItem = new GameObject("HelpListItem");
        // The help guide builds its list entries from this prefab, which carries a list item with
        // empty text.
        help.prefabListItem.AddComponent<UIListItem>().Text = "";

        MenuSystemViewController menu = Scene.Hidden<MenuSystemViewController>();
        menu.tag = MenuSystemViewController.kTag;
        menu.mainPanelView = main;
        menu.investigatorPanelView = pick;
        menu.dialogMainMenu = dialog;
        menu.helpPanel = help;
        menu.gameObject.SetActive(true);
        // Frames run after activation before the controller is returned to the test.
        Scene.Frames(1.5f);
        return menu;
    }

    // What a save must keep: the ancient one, the clock, the locations and their monsters, the team.
    private static string Describe(GameModel model)
    {
        List<string> parts = new List<string>();
        // The Ancient One line holds its ID, doom count and elder sign count. If one of these were
        // lost on reload, the strings would differ.
        parts.Add(model.ActiveAncientOne.ID + " doom " + model.ActiveAncientOne.DoomCount + " signs " + model.ActiveAncientOne.ElderSignCount);
        parts.Add("clock " + model.Clock.Value);
        List<string> locations = new List<string>();
        foreach (Location location in model.GetAvailableLocations())
        {
            string text = location.ID.ToString();
            foreach (Task task in location.Tasks)
            {
                Monster monster = task as Monster;
                // Monsters pending completion are left out, so a defeated monster that is marked
                // but still on the task list does not count.
                if (monster != null && !monster.IsPendingComplete) { text += " " + monster.ID; }
            }
            locations.Add(text);
        }
        // Locations are sorted by their text, so the result does not depend on the order the model
        // lists them in.
        locations.Sort();
        parts.AddRange(locations);
        foreach (Investigator investigator in model.GetAllInvestigators())
        {
            string text = investigator.ID + " stamina " + investigator.CurrentStamina + " sanity " + investigator.CurrentSanity
                + " trophies " + investigator.Trophies + " at " + investigator.Location.ID + (investigator == model.ActiveInvestigator ? " active" : "");
            // Each item is written with its ID and remaining uses, so spent uses must also survive
            // the save.
            foreach (InventoryItem item in investigator.GetAllInventoryItems()) { text += " " + item.ID + "x" + item.NumberUses; }
            parts.Add(text);
        }
        // Lines are joined with newlines, and a failing equality shows which part differs.
        return string.Join("\n", parts.ToArray());
    }
}
