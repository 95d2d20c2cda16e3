using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ResultsTests
{
    // J17: after the last investigator is lost, the results show the end score (each incapacitated
    // investigator counts -250) and its breakdown; a typed name is saved as the top score, then "MainMenu".
    [Fact]
    public void ResultsShowTheEndScoreAndSaveTheNamedHighScore()
    {
        ResultsViewController results = LoseAGameWithSixElderSigns();
        Scene.Frames(5f);
        // Five seconds let the loss movie play; the last movie recorded must be it.
        Assert.EndsWith("es_loss.mp4", iPhoneUtils.moviesPlayed[iPhoneUtils.moviesPlayed.Count - 1]);
        ResultsScoreView scoreView = results.scoreView;
        // The breakdown below totals 100: two lost investigators at -250 each give -500, so the
        // other lines sum to 600.
        Assert.Equal(Localization.GetString(Localization.StringKey.UI_ResultsScoreView_FinalScore) + ": 100", scoreView.scoreText.Text);
        Assert.Equal("Bloody", scoreView.investigatorViews[1].imageStatus.animationPlayed);
        Assert.True(scoreView.investigatorViews[2].imageIcon.IsHidden());
        Assert.False(scoreView.inputName.IsHidden());

        scoreView.breakdownButton.Press();
        Assert.True(results.breakdownView.gameObject.activeSelf);
        Assert.False(scoreView.gameObject.activeSelf);
        UIScrollList list = results.breakdownView.list;
        Assert.Equal(11, list.Count);
        ScoreListItemView deaths = list.GetItem(9).gameObject.GetComponent<ScoreListItemView>();
        Assert.Equal("2", deaths.textQuantity.Text);
        Assert.Equal("-500", deaths.textPointsTotal.Text);
        // The last of the eleven rows, at index 10, holds the end score; the deaths row sits just
        // above it at index 9.
        Assert.Equal("100", list.GetItem(10).gameObject.GetComponent<ScoreListItemView>().textPointsTotal.Text);
        results.breakdownView.buttonBack.Press();
        Assert.True(scoreView.gameObject.activeSelf);

        scoreView.inputName.Type("Ann");
        results.ShowMainMenu();
        Scene.Frames(1f);
        Leaderboard.LeaderboardEntry top = new Leaderboard().GetEntries()[0];
        Assert.Equal("Ann", top.name);
        Assert.Equal(100, top.score);
        Assert.Null(GameModel.Instance.ActiveAncientOne);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    // J17: a name left empty on the results screen saves no score; the game still ends at "MainMenu".
    [Fact]
    public void ResultsWithTheNameLeftEmptySaveNoScore()
    {
        ResultsViewController results = LoseAGameWithSixElderSigns();
        Scene.Frames(5f);
        results.scoreView.inputName.Type("");
        results.ShowMainMenu();
        Scene.Frames(1f);
        // The leaderboard was reset in LoseAGameWithSixElderSigns, so its top entry is a default
        // one; an empty name must not put a score above it.
        Assert.Equal("Joe Diamond", new Leaderboard().GetEntries()[0].name);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    // J18: the header's clock opens the pause dialog with the in-game score; music and SFX switch off;
    // a resign cancelled keeps the game, a resign confirmed ends it and goes to "Results".
    [Fact]
    public void PauseShowsTheScoreSwitchesSoundAndResignsToResults()
    {
        HeaderViewController header = StartAGame();
        // Two completed tasks; the pause dialog's score is expected to read 20 after them.
        GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.TaskComplete), null);
        GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.TaskComplete), null);
        // The controller is kept inactive so its own start sequence doesn't run during the frames
        // below; its listeners are registered directly, and its pick and play views exist only
        // inactive.
        GameController game = Scene.Add<GameController>(GameController.kTag);
        game.gameObject.SetActive(false);
        game.header = header;
        game.locationPick = Scene.Add<LocationPickViewController>();
        game.locationPick.gameObject.SetActive(false);
        game.locationPlay = Scene.Add<LocationPlayViewController>();
        game.locationPlay.gameObject.SetActive(false);
        game.ListenForEvents();   // as its start sequence does
        // The level name is "Game" from here, so the cancelled resign can be seen to keep it and
        // the confirmed one to change it to "Results".
        Application.LoadLevel("Game");

        header.doomClockMiniView.buttonBG.Press();
        Scene.Frames(1f);
        DialogPause pause = DialogViewController.Instance.dialogPause;
        Assert.True(pause.gameObject.activeSelf);
        Assert.Equal("20", pause.textScore.Text);

        // No scene links these buttons to their methods, so the test wires them as the inspector
        // would.
        Scene.Wire(pause.buttonMusic, pause, "ToggleMusic");
        Scene.Wire(pause.buttonSFx, pause, "ToggleSFx");
        pause.buttonMusic.Press();
        pause.buttonSFx.Press();
        Assert.False(AudioManager.Instance.MusicEnabled);
        Assert.False(AudioManager.Instance.SFxEnabled);
        // The default of 1 makes a value never saved read as music on, so only a saved 0 passes.
        Assert.Equal(0, PreviewLabs.PlayerPrefs.GetInt("OptionMusicOn", 1));

        pause.ResignSelected();
        Assert.True(pause.ResignView.activeSelf);
        pause.ResignCancelled();
        Assert.True(pause.NormalView.activeSelf);
        Assert.Equal("Game", Application.loadedLevelName);

        pause.ResignSelected();
        pause.ResignConfirmed();
        Assert.Equal(GameModel.GameOverReason.Resign, GameModel.Instance.EndReason);
        Assert.Equal("Results", Application.loadedLevelName);
    }

    // J18: a help video from the pause dialog plays its movie, is marked watched and returns to the video
    // list; back on the main list, the help guide closes the pause and opens the help dialog.
    [Fact]
    public void PauseOpensTheHelpVideosAndTheHelpGuide()
    {
        HeaderViewController header = StartAGame();
        DialogHelpDialog help = DialogViewController.Instance.dialogHelp;
        help.helpController = Scene.Add<HelpViewController>();
        // The help list's item prefab is given a UIListItemContainer, its fields filled, so the
        // table of contents can hold items.
        Scene.Fill(help.helpController.prefabListItem.AddComponent<UIListItemContainer>());
        header.doomClockMiniView.buttonBG.Press();
        Scene.Frames(1f);
        DialogPause pause = DialogViewController.Instance.dialogPause;
        pause.HelpVideosSelected();
        Assert.True(pause.VideoView.activeSelf);
        Assert.False(pause.NormalView.activeSelf);

        pause.ShowHelpVideo3();
        // Playing the video hides the pause dialog; after five seconds the dialog is back, on its
        // video list.
        Assert.False(pause.gameObject.activeSelf);
        Assert.True(GameOptions.Instance.HelpVideo3Watched);
        Scene.Frames(5f);
        Assert.EndsWith("es_h2p3.mp4", iPhoneUtils.moviesPlayed[iPhoneUtils.moviesPlayed.Count - 1]);
        Assert.True(pause.gameObject.activeSelf);
        Assert.True(pause.VideoView.activeSelf);

        pause.HelpVideosCancelled();
        Assert.True(pause.NormalView.activeSelf);
        pause.HelpGuideSelected();
        Scene.Frames(2f);
        Assert.False(pause.gameObject.activeSelf);
        Assert.True(help.gameObject.activeSelf);
        Assert.True(help.helpController.listTableOfContents.Count > 0);
    }

    // J19: the header opens the team dialog with the active investigator's state (a spot with no investigator in
    // this game holds none), another investigator when tapped (a lost one can't be), then the Ancient One's dialog
    // with its name, doom track and elder signs.
    [Fact]
    public void TeamAndAncientOneDialogsShowTheirState()
    {
        HeaderViewController header = StartAGame();
        List<Investigator> team = GameModel.Instance.GetAllInvestigators();
        team[0].AffectSanity(-1);
        GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.ElderSign, 7), null);

        DialogInvestigators teamDialog = DialogViewController.Instance.dialogInvestigators;
        teamDialog.bigInvestigatorSelect = new InvestigatorSelectBigView[4];
        for (int i = 0; i < 4; i++)
        {
            InvestigatorSelectBigView big = Scene.Add<InvestigatorSelectBigView>();
            Scene.Wire(big.buttonSelect, big, "InvestigatorSelected");
            teamDialog.bigInvestigatorSelect[i] = big;
        }
        teamDialog.progressSanity = Scene.ProgressCircle();
        teamDialog.progressStamina = Scene.ProgressCircle();
        teamDialog.listInventoryView = Scene.Add<InventoryListView>();
        GameObject itemPrefab = Scene.Hidden<InventoryItemView>().gameObject;
        itemPrefab.AddComponent<UIListItemContainer>();
        teamDialog.listInventoryView.prefabActionView = itemPrefab;
        teamDialog.bigInvestigatorSelect[3].LoadModel(team[0]);     // shown there in an earlier game

        header.investigatorMiniView.buttonInvestigator.Press();
        Scene.Frames(1f);
        // Slot 3 has no investigator in this three-investigator game, so opening the dialog must
        // clear the model left there.
        Assert.Null(teamDialog.bigInvestigatorSelect[3].Model);
        Assert.True(teamDialog.gameObject.activeSelf);
        Assert.Equal(team[0].Name, teamDialog.textInvestigatorName.Text);
        // The one sanity lost above shows as one under the maximum, e.g. "4/5" for a maximum of 5.
        Assert.Equal((team[0].MaxSanity - 1) + "/" + team[0].MaxSanity, teamDialog.textSanity.Text);
        Assert.Equal(team[0].GetAllInventoryItems().Count, teamDialog.listInventoryView.listItems.Count);
        Assert.Equal(team[0].GetAllInventoryItems()[0].Name, teamDialog.textSelectedInventoryTitle.Text);

        // team[2] was taken out in StartAGame, so this tap must leave the shown investigator
        // unchanged.
        teamDialog.bigInvestigatorSelect[2].buttonSelect.Press();   // the lost investigator can't be picked
        Assert.Equal(team[0].Name, teamDialog.textInvestigatorName.Text);
        teamDialog.bigInvestigatorSelect[1].buttonSelect.Press();
        Assert.Equal(team[1].Name, teamDialog.textInvestigatorName.Text);
        teamDialog.ConfirmDialog();
        Scene.Frames(1f);
        Assert.False(teamDialog.gameObject.activeSelf);

        DialogAncientOneInfo aoDialog = DialogViewController.Instance.dialogAOInfo;
        aoDialog.doomIcons = new List<DoomTrackIconView>();
        for (int i = 0; i < 16; i++) { aoDialog.doomIcons.Add(Scene.Add<DoomTrackIconView>()); }
        aoDialog.progressElderSign = Scene.ProgressCircle();
        AncientOne azathoth = GameModel.Instance.ActiveAncientOne;
        header.ancientOneMiniView.buttonAncientOne.Press();
        Scene.Frames(1f);
        Assert.True(aoDialog.gameObject.activeSelf);
        Assert.Equal(azathoth.Name, aoDialog.textAOName.Text);
        // Seven elder signs of the 14 shown are half, so the eleven-frame circle plays frame "5"
        // (0% to 100% in tens).
        Assert.Equal("14", aoDialog.textElderSignCount.Text);
        Assert.Equal("5", aoDialog.progressElderSign.imageCircleIcon.animationPlayed);
        Assert.Equal("Monster", aoDialog.doomIcons[1].imageMain.animationPlayed);
        Assert.Equal("Doom", aoDialog.doomIcons[0].imageMain.animationPlayed);
        // The icon just past the doom track's end is hidden, so the track must be shorter than the
        // 16 icons made.
        Assert.True(aoDialog.doomIcons[azathoth.DoomTrack.Count].imageMain.IsHidden());
    }

    // Issue 4: the grid layout gives count distinct positions between the corners, for a full grid
    // (corners included), a part-filled grid and a single row on the corners' y.
    [Fact]
    public void GridLayoutGivesDistinctPositionsWithinTheCorners()
    {
        Vector2 topLeft = new Vector2(-6f, 2f);
        Vector2 bottomRight = new Vector2(6f, -2f);
        // Each case is the count followed by the two grid sizes, in the order the layout takes
        // them; the first fills its 2 by 3 grid and the last is a single row.
        int[,] cases = { { 6, 2, 3 }, { 4, 2, 3 }, { 5, 3, 3 }, { 2, 1, 4 } };
        for (int c = 0; c < cases.GetLength(0); c++)
        {
            int count = cases[c, 0];
            List<Vector2> pts = LayoutHelper.GridPyramid2DLayoutObjects(count, topLeft, bottomRight, cases[c, 1], cases[c, 2]);
            Assert.Equal(count, pts.Count);
            // A set drops duplicate points, so an equal count shows each position is distinct.
            Assert.Equal(count, new HashSet<Vector2>(pts).Count);
            foreach (Vector2 p in pts)
            {
                Assert.InRange(p.x, -6f, 6f);
                Assert.InRange(p.y, -2f, 2f);
            }
        }
        List<Vector2> full = LayoutHelper.GridPyramid2DLayoutObjects(6, topLeft, bottomRight, 2, 3);
        // Only the full grid is checked for the corners; a part-filled one need not reach them.
        Assert.Contains(topLeft, full);
        Assert.Contains(bottomRight, full);
        // Both corners share y = 1, so the grid has no height and every point must stay on that
        // line.
        List<Vector2> row = LayoutHelper.GridPyramid2DLayoutObjects(2, new Vector2(-6f, 1f), new Vector2(6f, 1f), 1, 4);
        Assert.All(row, delegate(Vector2 p) { Assert.Equal(1f, p.y); });
    }

    // Issue 4: a new game's unique deck deals each unique item once (the Nun's starting one, then the
    // rest as rewards); the Sword of Glory, used, adds a red and a yellow die to the pool.
    [Fact]
    public void NewGameUniqueDeckDealsUniqueItemsThatAddDice()
    {
        Scene.Clear();
        // The Nun's turn frees any die that a dealt location locks.
        GameModel model = Scene.NewGame(Investigator.InvestigatorID.NUN);
        List<string> uniqueIDs = new List<string>();
        // Unique items are found by the "Unique_" prefix of their enum names, so an ID added with
        // that prefix is expected to be dealt too.
        foreach (string name in Enum.GetNames(typeof(InventoryItem.InventoryID))) { if (name.StartsWith("Unique_")) { uniqueIDs.Add(name); } }
        // The notification carries one less than the number of unique IDs; after it the Nun is
        // expected to hold every one of them.
        GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.UniqueItemCurrent, uniqueIDs.Count - 1), null);

        Investigator nun = model.ActiveInvestigator;
        List<string> dealt = new List<string>();
        InventoryItem sword = null;
        foreach (InventoryItem item in nun.GetAllInventoryItems())
        {
            if (item.Type != InventoryItem.InventoryType.UniqueItem) { continue; }
            dealt.Add(item.ID.ToString());
            if (item.ID == InventoryItem.InventoryID.Unique_SwordOfGlory) { sword = item; }
        }
        // Both lists are sorted so the order of dealing doesn't matter; a duplicate deal would
        // make them differ.
        uniqueIDs.Sort();
        dealt.Sort();
        Assert.Equal(uniqueIDs, dealt);

        model.InventoryItemUse(sword);
        Assert.DoesNotContain(sword, nun.GetAllInventoryItems());
        List<Die.DieType> added = new List<Die.DieType>();
        // Only dice in the Added state count, so dice already in the pool can't satisfy the
        // checks.
        foreach (Die die in model.GetAllDice()) { if (die.State == Die.DieState.Added) { added.Add(die.Type); } }
        Assert.Contains(Die.DieType.Red, added);
        Assert.Contains(Die.DieType.Yellow, added);
    }

    // A two-investigator game with six elder signs won, both investigators lost (the end of J14),
    // and the results scene built over it.
    private static ResultsViewController LoseAGameWithSixElderSigns()
    {
        Scene.Clear();
        // The leaderboard is reset so each test starts from the same entries, whatever earlier
        // tests saved.
        Leaderboard.Instance.ResetLeaderboard();
        GameModel model = Scene.NewGame(Investigator.InvestigatorID.PRIVATE_EYE, Investigator.InvestigatorID.NUN);
        GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.ElderSign, 6), null);
        // -99 stamina is meant to take out every investigator, as the game-over check after
        // NextInvestigator requires.
        foreach (Investigator lost in model.GetAllInvestigators()) { lost.AffectStamina(-99); }
        model.NextInvestigator();
        Assert.Equal(GameModel.GameOverReason.AllDeadDefeat, model.EndReason);

        Scene.Services();
        ResultsViewController results = Scene.Add<ResultsViewController>(ResultsViewController.kTag);
        results.scoreView = Scene.Add<ResultsScoreView>();
        results.scoreView.investigatorViews = new List<InvestigatorStatusView>();
        // Four status views as for a full team; with two investigators the third slot's icon stays
        // hidden.
        for (int i = 0; i < 4; i++) { results.scoreView.investigatorViews.Add(Scene.Add<InvestigatorStatusView>()); }
        results.breakdownView = Scene.Add<ResultsBreakdownView>();
        results.breakdownView.listItemPrefab.AddComponent<UIListItemContainer>();
        Scene.Fill(results.breakdownView.listItemPrefab.AddComponent<ScoreListItemView>());
        return results;
    }

    // A new game with three investigators and the game scene's header and dialogs, running.
    private static HeaderViewController StartAGame()
    {
        Scene.Clear();
        Scene.NewGame(Investigator.InvestigatorID.PRIVATE_EYE, Investigator.InvestigatorID.NUN, Investigator.InvestigatorID.STUDENT);
        // The third investigator is taken out, for the tests that need a lost one in the team.
        GameModel.Instance.GetAllInvestigators()[2].AffectStamina(-99);

        Scene.Services();
        HeaderViewController header = Scene.Header();
        DialogViewController dialogs = Scene.Dialogs();
        header.SetActive(true);
        // A tenth of a second lets the header and dialogs wake and start before the dialog queue
        // is let run.
        Scene.Frames(0.1f);
        dialogs.Paused = false;   // as the game's start sequence does
        return header;
    }
}
