/*
 * Plays level 1, and level 4 for the best time, and checks the HUD, the countdown, coins, tagged
 * hazards, the spring, the scrolling water, and how the panels pause play and answer the back key.
 * Func._instance.NowPnlShow names the open panel and is empty when none is open. Time.timeScale
 * and the LinePhysics on Lines show whether play is paused.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    [Fact]
    public void HudShowsMissionLevelTimeLimitAndBestTime()
    {
        Game.OpenLevel(1);
        Assert.Equal("Draw lines that lead the ball to every coin.", Game.Text("Mission"));
        Assert.Equal("1", Game.Text("LevelNumber"));
        Assert.Equal("30", Game.Text("Time"));
        Assert.Equal("0", Game.Text("BestTime"));

        Game.OpenLevel(4, () => PlayerPrefs.SetFloat("TimeBest4", 12.34f));
        Assert.Equal("4", Game.Text("LevelNumber"));
        // Best times show with one decimal: 12.34 reads 12.3, and a best time never set reads 0.
        Assert.Equal("12.3", Game.Text("BestTime"));
    }

    [Fact]
    public void TheCountdownStartsWithTheFirstLine()
    {
        Game.OpenLevel(1);
        // Waiting before any line is drawn leaves the clock at its full 30.
        Game.Do("wait 50");
        Assert.Equal("30", Game.Text("Time"));
        Game.DrawLine();
        Game.Do("wait 47");
        Assert.Equal("29", Game.Text("Time"));
    }

    [Fact]
    public void CoinsWinTheLevelOnlyOnTheirCount()
    {
        Game.OpenLevel(1);
        // The first coin is removed but does not win; the win comes only when the second and last
        // coin is touched.
        Game.Do("touch Ball Coin1", "wait 2");
        Assert.Null(Game.Find("Coin1"));
        Assert.False(Func._instance.IsWin);
        Game.Do("touch Ball Coin2");
        Assert.True(Func._instance.IsWin);
    }

    [Fact]
    public void PaintAndSpikesActOnlyOnTheirListedTags()
    {
        Game.OpenLevel(1);
        Game.Do("touch Rock PaintZone", "touch Rock Spikes");
        Assert.Equal("Untagged", Game.Find("Rock").tag);
        Assert.Equal(new Color(1, 1, 1, 1), Game.Find<SpriteRenderer>("Rock").color);

        // Order matters here. The paint zone first turns the ball into a RedBall, which the spikes
        // then leave alone; only a fresh, unpainted Ball is destroyed by them.
        Game.Do("touch Ball PaintZone", "touch Ball Spikes");
        Assert.Equal("RedBall", Game.Find("Ball").tag);
        Assert.Equal((Color)new Color32(220, 40, 40, 255), Game.Find<SpriteRenderer>("Ball").color);

        Game.OpenLevel(1);
        Game.Do("touch Ball Spikes");
        Assert.Null(Game.Find("Ball"));
    }

    [Fact]
    public void TheSpringPushesTheBodyOnItOnlyWhenPressedDown()
    {
        Game.OpenLevel(1);
        Rigidbody2D ball = Game.Find<Rigidbody2D>("Ball");
        // Merely resting on the spring does nothing. Moving the spring by 1.4 in y pushes the ball
        // up, and after they part the velocity holds unchanged to three decimals.
        Game.Do("touch Spring Ball", "wait 5");
        Assert.Equal(Vector2.zero, ball.velocity);

        Game.Do("move Spring 0 1.4", "wait 2");
        Assert.True(ball.velocity.y > 0);
        Game.Do("leave Spring Ball", "wait 5");
        float pushed = ball.velocity.y;
        Game.Do("wait 10");
        Assert.Equal(pushed, ball.velocity.y, 3);
    }

    [Fact]
    public void WaterScrollsWithScaledTime()
    {
        Game.OpenLevel(1);
        RawImage water = Game.Find<RawImage>("Water");
        float x = water.uvRect.x;
        Game.Do("wait 10");
        Assert.Equal(x - 0.02f, water.uvRect.x, 4);
        Assert.Equal(setID.IdName.Ball, Game.Find<setID>("Ball")._type);
    }

    [Fact]
    public void AdsPanelFreezesTimeAndClosesByItsButtonOrOutside()
    {
        Game.OpenLevel(1);
        Game.Do("tap Ads");
        Assert.Equal("Ads", Func._instance.NowPnlShow);
        Assert.Equal(0, Time.timeScale);
        Assert.False(Game.Find<LinePhysics>("Lines").enabled);
        Game.Do("drag 300 300 500 300");
        Assert.Null(Game.Find("Line"));

        Game.Do("tap No");
        Assert.Equal("", Func._instance.NowPnlShow);
        Assert.Null(Game.Find("BG"));
        Assert.True(Game.Find<LinePhysics>("Lines").enabled);
        // Closing with No restores drawing, but time stays at 0 because no line has been drawn
        // yet. After a line, closing the shop by its backdrop gives a timeScale of 1.
        Assert.Equal(0, Time.timeScale);

        Game.DrawLine();
        Game.Do("tap Store", "wait 60");
        Assert.Equal("Shop", Func._instance.NowPnlShow);
        Assert.Equal(0, Time.timeScale);
        Game.Do("tap BG");
        Assert.Null(Game.Find("BG"));
        Assert.Equal(new Vector3(0, -773), Game.Find("StorePanel").transform.localPosition);
        Assert.Equal(1, Time.timeScale);
        Game.Do("tap Store", "tap CloseStore");
        Assert.Null(Game.Find("BG"));
    }

    [Fact]
    public void TheBackKeyClosesTheOpenPanelElseLeavesTheLevel()
    {
        Game.OpenLevel(1);
        foreach (string panel in new[] { "Ads", "Store" })
        {
            Game.Do("tap " + panel, "key Escape", "wait 20");
            Assert.Equal("GamePlay", Game.Scene);
            Assert.Equal("", Func._instance.NowPnlShow);
            Assert.Null(Game.Find("BG"));
            Assert.True(Game.Find<LinePhysics>("Lines").enabled);
        }
        // After Yes the hint panel is open. The back key moves it off to x 1529 and keeps the
        // scene, and only the next back key leaves the level.
        Game.Do("tap Ads", "tap Yes", "wait 60", "key Escape", "wait 20");
        Assert.Equal("GamePlay", Game.Scene);
        Assert.Equal(new Vector3(1529, 0), Game.Find("HintPanel").transform.localPosition);
        Assert.True(Game.Find<LinePhysics>("Lines").enabled);

        Game.Do("key Escape", "wait 20");
        Assert.Equal("StageManager", Game.Scene);
    }

    [Fact]
    public void AfterAPanelIsClosedByItsButtonOneBackKeyLeavesTheLevel()
    {
        Game.OpenLevel(1);
        // Closing by its own button clears the open panel, so the very next back key leaves for
        // the level select.
        Game.Do("tap Store", "wait 60", "tap CloseStore", "key Escape", "wait 20");
        Assert.Equal("StageManager", Game.Scene);
    }
}
