using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StartTests
{
    // J1: the first scene goes to "Verify" until a resource quality is saved, then to "MainMenu".
    [Fact]
    public void StartGoesToVerifyUntilAResourceQualityIsChosen()
    {
        Scene.Clear();
        Scene.Add<StartSceneController>();
        Scene.Frames(0.1f);
        // With no quality saved, the start scene always goes to "Verify".
        Assert.Equal("Verify", Application.loadedLevelName);

        ResourceWrapper.SetResourceQualitySetting(ResourceWrapper.ResourceQualitySetting.HIGH);
        // Flushed so the second start reads the quality as saved.
        PreviewLabs.PlayerPrefs.Flush();
        Scene.Add<StartSceneController>();
        Scene.Frames(0.1f);
        Assert.Equal("MainMenu", Application.loadedLevelName);

        // RESET counts as no choice, so the start goes back to "Verify".
        ResourceWrapper.SetResourceQualitySetting(ResourceWrapper.ResourceQualitySetting.RESET);
        Scene.Add<StartSceneController>();
        Scene.Frames(0.1f);
        Assert.Equal("Verify", Application.loadedLevelName);
    }

    // J20: every string key has a text in the English table.
    [Fact]
    public void EveryStringKeyHasAnEnglishText()
    {
        List<string> missing = new List<string>();
        foreach (Localization.StringKey key in Enum.GetValues(typeof(Localization.StringKey)))
        {
            // A null and an empty text both count as missing. Keys are collected so one failure
            // names every missing key.
            if (string.IsNullOrEmpty(Localization.GetString(key))) { missing.Add(key.ToString()); }
        }
        Assert.Empty(missing);
    }
}
