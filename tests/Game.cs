using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>Plays the game through the host, as a player types it.</summary>
static class Game
{
    public static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Run(command);
        }
    }

    /// <summary>A fresh run, in the level select after the home screen.</summary>
    public static void LevelSelect(Action setup = null)
    {
        Host.Start("Play", setup);
        Do("tap Play");
    }

    /// <summary>A fresh run that opens the level from the level select.</summary>
    public static void OpenLevel(int level, Action setup = null)
    {
        LevelSelect(() =>
        {
            PlayerPrefs.SetInt("Level" + level, 1);
            setup?.Invoke();
        });
        Do("tap Level " + level, "wait 15");
    }

    public static void DrawLine()
    {
        Do("drag 300 300 500 300");
    }

    public static void CollectCoins()
    {
        Do("touch Ball Coin1", "touch Ball Coin2", "wait 3");
    }

    public static string Scene { get { return SceneManager.GetActiveScene().name; } }

    public static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    public static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    public static string Text(string name)
    {
        return Find<UILabel>(name).text;
    }

    /// <summary>What the game logged while the action ran.</summary>
    public static string Log(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }
}
