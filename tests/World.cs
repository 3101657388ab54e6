/*
 * Prepares tests: resets the engine, stores a player profile as JSON, and opens a scene by name to
 * fetch one of its objects.
 */
using System.Collections.Generic;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>A fresh engine with the example's scenes, and the profile as the game stores it.</summary>
static class World
{
    public static void Fresh()
    {
        Host.Reset();
        Scenes.Register();
        // A fixed seed repeats Unity's random values on every run.
        UnityEngine.Random.InitState(1);
    }

    public static void Save(Player player) => PlayerPrefs.SetString(Constances.UserPrefabs.Player, JsonUtility.ToJson(player));

    public static Player NewPlayer(int coins = 2000, string language = "EN", params string[] owned) => new Player
    {
        Color = Color.white, TotalCoin = coins, Language = language, Music = true, Effect = true,
        PlayerItems = new List<string>(owned)
    };

    public static T Open<T>(string scene) where T : Object
    {
        SceneManager.LoadScene(scene);
        // LoadScene finishes in a later frame, so the lookup follows Host.Frame rather than the
        // load call.
        Host.Frame();
        return Object.FindObjectOfType<T>();
    }
}
