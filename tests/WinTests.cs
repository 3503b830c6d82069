/*
 * Wins levels by opening a fresh run, drawing a line, letting the clock run and collecting both
 * coins. It then checks the win panel, the stars, the coin rewards, the saved best times and the
 * Next button. Since each Win starts a fresh run, its setup only seeds PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class WinTests
{
    /// <summary>Level 1 won after drawing a line and letting the clock run for the frames given.</summary>
    static void Win(int frames = 0, System.Action setup = null, int level = 1)
    {
        Game.OpenLevel(level, setup);
        Game.DrawLine();
        Game.Do("wait " + frames);
        Game.CollectCoins();
    }

    [Fact]
    public void CollectingTheCoinsOpensTheWinPanelAndNextGoesOn()
    {
        Win();
        Assert.True(Game.Find("WinPanel"));
        Assert.True(Game.Find("WinStar3"));
        Assert.Equal("30", Game.Text("WinCoins"));
        Assert.Equal(30, Func._instance.Coin);
        Assert.Equal(3, PlayerPrefs.GetInt("Level1Star"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level2"));
        // The win time is shown in the 0.# format, with one decimal at most.
        Assert.Equal(Func._instance.Time.ToString("0.#"), Game.Text("WinTime"));
        Assert.Equal(0, Time.timeScale);

        Game.Do("tap Next", "wait 20");
        Assert.Equal("2", Game.Text("LevelNumber"));
        Assert.False(Func._instance.IsWin);
        Assert.Null(Game.Find("WinPanel"));
        Game.DrawLine();
        Game.Do("wait 10");
        Assert.NotEqual("30", Game.Text("Time"));
    }

    [Fact]
    public void StarsComeFromTheTimeLeft()
    {
        // More frames before the coins leave less time. After 1000 frames the win gets 2 stars and
        // after 1510 only 1, while a level that was never won scores 0.
        Win(1000);
        Assert.Equal(2, GamePlayManager._setStar);
        Assert.True(Game.Find("WinStar2"));
        Assert.Null(Game.Find("WinStar3"));

        Win(1510);
        Assert.Equal(1, GamePlayManager._setStar);
        Assert.True(Game.Find("WinStar1"));
        Assert.Null(Game.Find("WinStar2"));

        Game.OpenLevel(1);
        Game.Find<GamePlayManager>("GameManager")._setStarWin();
        Assert.Equal(0, GamePlayManager._setStar);
    }

    [Fact]
    public void CoinsArePaidOnlyForStarsAboveTheBest()
    {
        Win(0, () => PlayerPrefs.SetInt("Level1Star", 1));
        // Pay is 10 coins for each star above the saved best. Against a best of 1, 3 - 1 = 2 stars
        // gives 20, and against 3 it gives 0, so no bonus offer is shown.
        Assert.Equal("20", Game.Text("WinCoins"));
        Assert.Equal(20, Func._instance.Coin);

        Win(0, () => PlayerPrefs.SetInt("Level1Star", 3));
        Assert.Equal("0", Game.Text("WinCoins"));
        Assert.Equal(0, Func._instance.Coin);
        Assert.Null(Game.Find("BonusOffer"));
    }

    [Fact]
    public void TheBestTimeIsStoredOnTheFirstClearAndOnlyWhenBeaten()
    {
        Win(0, () => PlayerPrefs.SetFloat("TimeBest1", 0.01f));
        // A saved 0.01 is not beaten and stays; a saved 99 is beaten and is replaced by this run's
        // time.
        Assert.Equal(0.01f, Func._instance._getTimeTheBest(1));

        Win(0, () => PlayerPrefs.SetFloat("TimeBest1", 99));
        Assert.Equal(Func._instance.Time, Func._instance._getTimeTheBest(1));
    }

    [Fact]
    public void TheNextButtonIsHiddenFromTheLastLevel()
    {
        Win(0, null, 58);
        Assert.True(Game.Find("Next"));
        // Winning level 58 unlocks level 59, the last of the 59 buttons, which is where Next is
        // hidden.
        Assert.Equal(1, PlayerPrefs.GetInt("Level59"));

        Win(0, null, 59);
        Assert.Null(Game.Find("Next"));
    }

    [Fact]
    public void TheBonusAdPaysHalfTheCoinsAgainAndShareIsOffered()
    {
        Win();
        Game.Do("tap x2Coin", "wait 1");
        // The bonus pays half of the 30 again: 30 + 15 = 45, and the offer disappears once used.
        Assert.Equal("45", Game.Text("WinCoins"));
        Assert.Equal(45, Func._instance.Coin);
        Assert.Null(Game.Find("BonusOffer"));

        Assert.Contains("Share: ", Game.Log(() => Game.Do("tap Share")));
    }
}
