/*
 * Keeps named scores for each player in memory and saves or loads the whole list as JSON in
 * PlayerPrefs under a key the caller gives. Scores are found by player name and then score type. A
 * missing player or type reads as 0, and writing one creates it. A counter tracks writes so
 * callers can tell when the scores changed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Assets.Scripts;
using UnityEngine;

public class ScoreManager : MonoBehaviour
{
    PlayerList playerList;
    int changeCounter = 0;
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Creates the list on first use; most methods call it first so they never see a null list. It
    /// does nothing once a list exists, including one set by LoadScore.
    /// </summary>
    private void Init()
    {
        if (playerList != null)
        {
            return;
        }
        playerList = new PlayerList()
        {
            Players = new List<Player>()
        };
    }

    public int GetScore(string userName, string scoreType)
    {
        Init();
        if (!playerList.Players.Any(p => p.Name == userName))
        {
            return 0;
        }

        if (!playerList.Players.FirstOrDefault(p => p.Name == userName).PlayerScores.Any(ps => ps.ScoreType == scoreType))
        {
            return 0;
        }

        return playerList.Players.FirstOrDefault(p => p.Name == userName).PlayerScores.FirstOrDefault(ps => ps.ScoreType == scoreType).Value;
    }

    public void SetScore(string userName, string scoreType, int value)
    {
        Init();
        // Counts every write, including those made through ChangeScore.
        changeCounter++;
        if (!playerList.Players.Any(p => p.Name == userName))
        {
            Debug.Log("NoPlayer");
            playerList.Players.Add(new Player()
            {
                Name = userName,
                PlayerScores = new List<PlayerScoreItem>()
            });
        }

        Player player = playerList.Players.FirstOrDefault(p => p.Name == userName);

        var currentScore = player.PlayerScores.FirstOrDefault(ps => ps.ScoreType == scoreType);

        if (currentScore == null)
        {
            currentScore = new PlayerScoreItem()
            {
                ScoreType = scoreType,
                Value = value
            };

            player.PlayerScores.Add(currentScore);
        }
        else
        {
            currentScore.Value = value;
        }
    }

    /// <summary>
    /// Reads, adds and writes back: with no stored "putts" for a player, ChangeScore(name, "putts",
    /// 2) reads 0 and stores 2, and a second call stores 4.
    /// </summary>
    public void ChangeScore(string userName, string scoreType, int amount)
    {
        Init();
        int currentScore = GetScore(userName, scoreType);
        SetScore(userName, scoreType, currentScore + amount);
    }

    public int GetScoreTotal(string userName)
    {
        Init();
        return playerList.Players.FirstOrDefault(p => p.Name == userName).PlayerScores.Sum(s => s.Value);
    }

    public string[] GetPlayerNames()
    {
        Init();
        // Sorted ascending by total, so the lowest total comes first.
        return playerList.Players.Select(p => p.Name).OrderBy(o => GetScoreTotal(o)).ToArray();
    }

    public string[] GetPlayerNames(string sortingScoreType)
    {
        Init();
        string[] userNames = playerList.Players.Select(p => p.Name).ToArray();
        // Sorted descending by the given score type; players without that type rank as 0.
        return userNames.OrderByDescending(o => GetScore(o, sortingScoreType)).ToArray();
    }

    public int GetChangeCounter()
    {
        return changeCounter;
    }

    public void UpdateChangeCounter()
    {
        changeCounter++;
    }

    public void SaveScore(string name)
    {
        Init();
        string data = JsonUtility.ToJson(playerList);
        PlayerPrefs.SetString(name, data);
    }

    public void LoadScore(string name)
    {
        string data = PlayerPrefs.GetString(name);
        // With nothing saved under the key, the current list is kept, or an empty one is made;
        // otherwise the loaded list replaces it entirely.
        if (string.IsNullOrEmpty(data))
        {
            Init();
        }
        else
        {
            playerList = Assets.Scripts.Helper.JsonToObject<PlayerList>(data);
        }
    }
}
