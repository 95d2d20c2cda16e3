using UnityEngine;
using System.Collections.Generic;

public class Leaderboard
{
    public class LeaderboardEntry
    {
        private const string kKeyScore = "_ESLeaderboardScore";
        private const string kKeyName = "_ESLeaderboardName";

        public int score;
        public string name;

        public LeaderboardEntry()
        {
            score = 0;
            name = "Default";
        }

        public LeaderboardEntry(string newName, int newScore)
        {
            score = newScore;
            name = newName;
        }

        public void Save(string prefix)
        {
            PreviewLabs.PlayerPrefs.SetInt(prefix + kKeyScore, score);
            PreviewLabs.PlayerPrefs.SetString(prefix + kKeyName, name);
        }

        public void Load(string prefix)
        {
            score = PreviewLabs.PlayerPrefs.GetInt(prefix + kKeyScore);
            name = PreviewLabs.PlayerPrefs.GetString(prefix + kKeyName);
        }
    }

    private const string kPrefixEntry = "ESLeaderboardEntry_";
    private const string kKeyScoreboardSaved = "ESLeaderboardSaved";

    private const int kNumEntries = 10;

    private List<LeaderboardEntry> entries = new List<LeaderboardEntry>();

    public Leaderboard()
    {
        Load();
    }

    private static Leaderboard myInstance = null;
    public static Leaderboard Instance
    {
        get
        {
            if (myInstance == null)
            {
                myInstance = new Leaderboard();
            }

            return myInstance;
        }
    }

    public void Save()
    {
        int i = 0;
        foreach (LeaderboardEntry entry in entries)
        {
            // Save to next nest of PlayerPrefs
            entry.Save(kPrefixEntry + i.ToString());
            i++;
        }
        // Set flag for Scoreboard saving
        PreviewLabs.PlayerPrefs.SetInt(kKeyScoreboardSaved, 1);
    }

    public void Load()
    {
        // Clear out entries first
        entries.Clear();

        // If previous entries aren't saved, we need to create an initial set
        // of dummy scores
        if (PreviewLabs.PlayerPrefs.GetInt(kKeyScoreboardSaved, -1) < 0)
        {
            CreateDummyLeaderboard();

            // Save dummy entries
            Save();
        }
        else
        {
            // Load entries from PlayerPrefs
            for (int i = 0; i < kNumEntries; i++)
            {
                // Create new entry object
                LeaderboardEntry newEntry = new LeaderboardEntry();

                // Load into this new object
                newEntry.Load(kPrefixEntry + i.ToString());

                // Store it in the entries list
                entries.Add(newEntry);
            }
        }
    }

    public void AddEntry(int newScore, string newName)
    {
        // Create new entry
        LeaderboardEntry newEntry = new LeaderboardEntry(newName, newScore);

        // Determine where to insert the new entry, if any
        bool createdSpot = false;
        for (int i = 0; i < entries.Count; i++)
        {
            if (newEntry.score >= entries[i].score)
            {
                // Insert here
                entries.Insert(i, newEntry);

                // Flag this to be removed later
                createdSpot = true;
                break;
            }
        }

        // If we inserted a new spot, drop the last entry
        if (createdSpot)
        {
            entries.RemoveAt(entries.Count - 1);
        }
    }

    public int GetRankingForScore(int scoreVal)
    {
        for (int i = 0; i < entries.Count; i++)
        {
            if (scoreVal >= entries[i].score)
            {
                return i + 1;
            }
        }

        // Unable to find ranking
        return -1;
    }

    public List<LeaderboardEntry> GetEntries()
    {
        return new List<LeaderboardEntry>(entries);
    }

    public void ResetLeaderboard()
    {
        CreateDummyLeaderboard();
        Save();
    }

    protected void CreateDummyLeaderboard()
    {
        entries.Clear();
        entries.Add(new LeaderboardEntry("Joe Diamond", 0));
        entries.Add(new LeaderboardEntry("Amanda Sharpe", 0));
        entries.Add(new LeaderboardEntry("Gloria Goldberg", 0));
        entries.Add(new LeaderboardEntry("Harvey Walters", 0));
        entries.Add(new LeaderboardEntry("Monterey Jack", 0));
        entries.Add(new LeaderboardEntry("Kate Winthrop", 0));
        entries.Add(new LeaderboardEntry("Carolyn Fern", 0));
        entries.Add(new LeaderboardEntry("Michael McGlen", 0));
        entries.Add(new LeaderboardEntry("Dexter Drake", 0));
        entries.Add(new LeaderboardEntry("Sister Mary", 0));
    }
}
