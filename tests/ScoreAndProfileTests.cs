/*
 * Tests the ScoreManager's score table and the profile's JSON round trip without opening a scene.
 * Each test resets the host, and NewScoreManager puts a fresh ScoreManager on a new object. The
 * assembly attribute turns off xUnit's parallel runs for every test class, because the tests share
 * the static Host state.
 */
using System.Collections.Generic;
using Assets.Scripts;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScoreAndProfileTests
{
    public ScoreAndProfileTests()
    {
        Host.Reset();
    }

    static ScoreManager NewScoreManager() => new GameObject("ScoreManager").AddComponent<ScoreManager>();

    [Fact]
    public void ScoresAreSetChangedAndUnknownOnesAreZero()
    {
        ScoreManager scores = NewScoreManager();
        Assert.Equal(0, scores.GetScore("Nobody", "hole1"));
        // SetScore replaces (3, then 2), and ChangeScore adds (2 + 1 = 3). A change on an unset
        // hole starts from 0, giving 4, so the total is 3 + 4 = 7.
        scores.SetScore("You", "hole1", 3);
        scores.SetScore("You", "hole1", 2);
        scores.ChangeScore("You", "hole1", 1);
        scores.ChangeScore("You", "hole2", 4);
        Assert.Equal(3, scores.GetScore("You", "hole1"));
        Assert.Equal(0, scores.GetScore("You", "hole3"));
        Assert.Equal(7, scores.GetScoreTotal("You"));
    }

    [Fact]
    public void NamesSortByLowestTotalOrByOneHoleHighestFirst()
    {
        ScoreManager scores = NewScoreManager();
        // Totals are A 5, B 8 and C 3, so the lowest first gives C, A, B. For hole2 B has 6 and A
        // and C have 0, so B comes first and A stays ahead of C.
        scores.SetScore("A", "hole1", 5);
        scores.SetScore("B", "hole1", 2);
        scores.SetScore("B", "hole2", 6);
        scores.SetScore("C", "hole1", 3);
        Assert.Equal(new[] { "C", "A", "B" }, scores.GetPlayerNames());
        Assert.Equal(new[] { "B", "A", "C" }, scores.GetPlayerNames("hole2"));
    }

    [Fact]
    public void AGroupsScoresAreSavedAndLoadedUnderItsKey()
    {
        ScoreManager first = NewScoreManager();
        first.SetScore("You", "hole1", 4);
        // Scores are stored under the group key that is passed in. Loading another key leaves the
        // table empty, while loading "GreenHoles" restores the score.
        first.SaveScore("GreenHoles");

        ScoreManager second = NewScoreManager();
        second.LoadScore("OtherHoles");
        Assert.Empty(second.GetPlayerNames());
        second.LoadScore("GreenHoles");
        Assert.Equal(4, second.GetScore("You", "hole1"));
    }

    [Fact]
    public void AProfileIsSavedAndReadBackWhole()
    {
        var player = new Player
        {
            Name = "You", HeadItem = "cap", Language = "TR", TotalCoin = 1200, Music = true,
            Color = new Color(0.5f, 0.25f, 1f),
            PlayerItems = new List<string> { "cap", "Forest" },
            PlayerScores = new List<PlayerScoreItem> { new PlayerScoreItem { ScoreType = "hole1", Value = 3 } }
        };
        // The profile goes through PlayerPrefs as JSON under the player key. Its colour, item list
        // and score items must come back equal.
        PlayerPrefs.SetString(Constances.UserPrefabs.Player, player.SerializeToJson());

        Player read = PlayerPrefs.GetString(Constances.UserPrefabs.Player).JsonToObject<Player>();
        Assert.Equal(("cap", "TR", 1200, true), (read.HeadItem, read.Language, read.TotalCoin, read.Music));
        Assert.Equal(player.Color, read.Color);
        Assert.Equal(player.PlayerItems, read.PlayerItems);
        Assert.Equal(("hole1", 3), (read.PlayerScores[0].ScoreType, read.PlayerScores[0].Value));
    }
}
