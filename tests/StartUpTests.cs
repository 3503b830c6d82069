/*
 * Starts the game from the Play scene and checks the Func object that persists across scenes. The
 * checks cover its music, its saved settings, the resource thumbnails it loads, the mute button,
 * the frame-time overlay and the language of the texts.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartUpTests
{
    [Fact]
    public void FuncStartsOncePlaysMusicAndSurvivesSceneLoads()
    {
        Host.Start("Play");
        Func func = Func._instance;
        AudioSource music = func.GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        Assert.Contains(music.clip, func._audio.Take(2));
        Assert.True(PlayerPrefs.HasKey("IsTheFirstTime"));

        Game.Do("tap Play", "key Escape", "wait 15");
        Assert.Equal("Play", Game.Scene);
        // Returning to Play keeps the same Func, with exactly one root object carrying it, so the
        // scene load adds no second one.
        Assert.Same(func, Func._instance);
        Assert.Single(UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects(), o => o.GetComponent<Func>() != null);
    }

    [Fact]
    public void StartsMutedWhenSavedSoAndLoadsThumbnailsFromResources()
    {
        string png = Path.Combine(System.AppContext.BaseDirectory, "Resources", "img", "Level5.png");
        Directory.CreateDirectory(Path.GetDirectoryName(png));
        // The file exists only while Host.Start runs, and the finally deletes it even if start-up
        // throws. So only slot 5 is expected to load, and its neighbours stay null.
        File.WriteAllBytes(png, new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 8, 0, 0, 0, 4 });
        try
        {
            Host.Start("Play", () => PlayerPrefs.SetInt("Mute", 1));
        }
        finally
        {
            File.Delete(png);
        }
        Assert.False(Func._instance.GetComponent<AudioSource>().enabled);
        Assert.Equal("img/Level5", Func._instance._ResourceTex[5].name);
        Assert.Null(Func._instance._ResourceTex[4]);
        Assert.Null(Func._instance._tex[5]);
    }

    [Fact]
    public void MuteButtonFlipsTheSettingTheIconAndTheMusic()
    {
        Host.Start("Play");
        AudioSource music = Func._instance.GetComponent<AudioSource>();

        Game.Do("tap Mute");
        Assert.Equal(1, Func._instance.IsMute);
        Assert.Equal("Mute", Game.Find<UISprite>("Icon").spriteName);
        Assert.False(music.enabled);

        Game.Do("tap Mute");
        Assert.Equal(0, Func._instance.IsMute);
        Assert.Equal("unMute", Game.Find<UISprite>("Icon").spriteName);
        Assert.True(music.enabled);
    }

    [Fact]
    public void FpsOverlayShowsTheFrameTime()
    {
        Game.LevelSelect();
        Game.Do("wait 100");
        // Time.unscaledDeltaTime is a fixed 0.02 s, which the overlay shows as 20.0 ms and 1 /
        // 0.02 = 50 fps.
        Assert.Equal(new[] { "20.0 ms (50 fps)" }, GUI.labels);
    }

    [Fact]
    public void TextsComeInThePlayersLanguageAndEnglishWithoutAFile()
    {
        Game.LevelSelect();
        Assert.Equal("SELECT", Game.Text("SelectLabel"));
        Assert.Equal("LEVEL", Game.Text("LevelLabel"));

        // No text file is given for French, so the labels are expected to fall back to English.
        Game.LevelSelect(() => PlayerPrefs.SetString("Language", "French"));
        Assert.Equal("SELECT", Game.Text("SelectLabel"));
    }
}
