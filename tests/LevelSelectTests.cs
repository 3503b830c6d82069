/*
 * Drives the level-select screen through taps, drags and the back key, and reads the level
 * buttons, the scroll view and the active scene. Page turns the ScrollView's local x into a page
 * number. An x of 292 is page 0, and every 1196 units further left is one more page, so x = -2100
 * reads as (292 + 2100) / 1196 = 2.
 */
using UnityEngine;
using Xunit;

public class LevelSelectTests
{
    static Transform Scroll { get { return Game.Find("ScrollView").transform; } }

    /// <summary>The page standing at the panel's centre.</summary>
    static float Page { get { return (292 - Scroll.localPosition.x) / 1196; } }

    [Fact]
    public void LevelButtonsShowLocksStarsAndTotals()
    {
        Game.LevelSelect(() =>
        {
            PlayerPrefs.SetInt("Level3", 1);
            PlayerPrefs.SetInt("Level1Star", 2);
            PlayerPrefs.SetInt("Level3Star", 3);
            PlayerPrefs.SetInt("Level4Star", 4);
            PlayerPrefs.SetInt("Coin", 40);
        });
        Assert.Equal(59, GameObject.FindGameObjectsWithTag("LevelButton").Length);
        foreach (int level in new[] { 1, 2, 3 })
        {
            Assert.True(Game.Find<BoxCollider>("Level " + level).enabled);
            Assert.False(Game.Find<ButtonNgui>("Level " + level)._unlockImage.activeSelf);
        }
        ButtonNgui locked = Game.Find<ButtonNgui>("Level 4");
        Assert.False(locked.GetComponent<BoxCollider>().enabled);
        Assert.True(locked._unlockImage.activeSelf);
        Assert.False(locked._star1.activeSelf);
        ButtonNgui two = Game.Find<ButtonNgui>("Level 1");
        Assert.True(two._star2.activeSelf);
        Assert.False(two._star3.activeSelf);
        Assert.True(Game.Find<ButtonNgui>("Level 3")._star3.activeSelf);
        // The total adds every saved star value, a locked level's included: 2 + 3 + 4 = 9, even
        // though level 4 shows none of its stars.
        Assert.Equal("9", Game.Text("StarTotal"));
        Assert.Equal("40", Game.Text("Coin"));
        // Level 7 sits under the page object named Level1. Level 13 opens on page 2 and the 59
        // levels end on page 9, and these numbers agree with six levels to a page.
        Assert.Equal("Level1", Game.Find("Level 7").transform.parent.name);
        // Building the screen leaves the saved unlock flags alone: level 3 stays 1, and level 4,
        // never set, reads 0.
        Assert.Equal(1, PlayerPrefs.GetInt("Level3"));
        Assert.Equal(0, PlayerPrefs.GetInt("Level4"));
    }

    [Fact]
    public void StartedWithoutFuncTheSceneStartsItsOwn()
    {
        Host.Start("StageManager");
        Assert.NotNull(Func._instance);
        Assert.Equal("Func", Func._instance.name);
        Assert.Equal("0", Game.Text("Coin"));
    }

    [Fact]
    public void PagesOpenOnTheCurrentLevelAndTurnWithTheButtons()
    {
        Host.Start("Play");
        // Set after start-up and before the screen opens, so the pages open on the current level's
        // page.
        Func._instance.LevelSelect = 13;
        Game.Do("tap Play", "wait 1");
        Assert.Equal(2, Page);

        Game.Do("tap NextPage");
        Assert.Equal(3, Page);
        // From page 3, three PrevPage taps reach page 0 and a fourth leaves it there. Later,
        // twelve NextPage taps stop at the last page, 9.
        Game.Do("tap PrevPage", "tap PrevPage", "tap PrevPage");
        Assert.Equal(0, Page);
        Game.Do("tap PrevPage");
        Assert.Equal(0, Page);
        for (int i = 0; i < 12; i++)
        {
            Game.Do("tap NextPage");
        }
        Assert.Equal(9, Page);
    }

    [Fact]
    public void ASwipeUnder150PixelsSnapsBackALongerOneTurnsOnePage()
    {
        Game.LevelSelect();
        // All drags are horizontal. A 100-pixel drag snaps back and a 300-pixel drag turns one
        // page; right to left goes forward and left to right goes back.
        Game.Do("wait 1", "drag 700 300 600 300");
        Assert.Equal(0, Page);
        Game.Do("drag 900 300 600 300");
        Assert.Equal(1, Page);
        Game.Do("drag 900 300 600 300");
        Assert.Equal(2, Page);
        Game.Do("drag 600 300 900 300");
        Assert.Equal(1, Page);
        Game.Do("drag 600 300 900 300");
        Assert.Equal(0, Page);
    }

    [Fact]
    public void AnUnlockedLevelOpensALockedOneDoesNot()
    {
        Game.LevelSelect();
        // In a fresh run level 3 is locked, so tapping it keeps the select scene. Level 2 opens
        // GamePlay, logs its analytics screen and sets LevelSelect.
        Game.Do("tap Level 3", "wait 20");
        Assert.Equal("StageManager", Game.Scene);

        string log = Game.Log(() => Game.Do("tap Level 2", "wait 20"));
        Assert.Contains("Analytics screen: GamePlay Level 2", log);
        Assert.Equal("GamePlay", Game.Scene);
        Assert.Equal(2, Func._instance.LevelSelect);
    }

    [Fact]
    public void ShopPanelOpensClosesAndTheBackKeyClosesItThenLeaves()
    {
        Game.LevelSelect();
        Game.Do("tap Shop", "wait 60");
        Assert.Equal("Shop", Func._instance.NowPnlShow);
        Assert.True(Game.Find("BG"));
        Assert.Equal(Vector3.zero, Game.Find("StorePanel").transform.localPosition);

        Game.Do("tap CloseShop");
        Assert.Equal("", Func._instance.NowPnlShow);
        Assert.Null(Game.Find("BG"));
        Assert.Equal(new Vector3(0, -773), Game.Find("StorePanel").transform.localPosition);

        // The first back key only closes the open shop; a second one leaves for the Play scene.
        Game.Do("tap Shop", "key Escape", "wait 20");
        Assert.Equal("StageManager", Game.Scene);
        Assert.Null(Game.Find("BG"));
        Game.Do("key Escape", "wait 20");
        Assert.Equal("Play", Game.Scene);
    }
}
