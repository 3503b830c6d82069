/*
 * Checks the ad flows by tapping through them and reading what the game logs. Game.Log swaps the
 * console writer, so lines that Debug.Log writes during the action come back as one string. A
 * first rewarded ad opens the hint and a second opens the walkthrough link. The banner and ad
 * setup start with the game, and interstitials are held back until a gap has passed.
 */
using UnityEngine;
using Xunit;

public class AdsTests
{
    [Fact]
    public void ARewardedAdOpensTheHintThenASecondOneTheWalkthrough()
    {
        Game.OpenLevel(1);
        Game.Do("tap Ads", "tap Yes");
        Assert.Equal("Hint", Func._instance.NowPnlShow);
        Assert.Equal("Watch another video to see the walkthrough?", Game.Text("Question"));
        Assert.True(Game.Find("LineHint"));
        Assert.Equal("HintImage", Game.Find("Hint1").transform.parent.name);

        Game.Do("tap CloseHint", "tap Ads");
        string link = "OpenURL https://www.youtube.com/results?search_query=level+1+walkthrough";
        Assert.Contains(link, Game.Log(() => Game.Do("tap Yes")));
        Assert.Null(Game.Find("BG"));
        // Once the walkthrough has been reached, tapping Ads again opens the link straight away,
        // with no backdrop panel.
        Assert.Contains(link, Game.Log(() => Game.Do("tap Ads")));
        Assert.Null(Game.Find("BG"));
    }

    [Fact]
    public void AdsStartWithTheGameAndTheBannerShowsOnceLoaded()
    {
        string log = Game.Log(() => Host.Start("Play"));
        Assert.Contains("FB initialized", log);
        Assert.Contains("Banner shown", log);
    }

    [Fact]
    public void InterstitialsKeepTheirGap()
    {
        Host.Start("Play");
        ShowAdmob ads = ShowAdmob.Instance;
        Assert.Contains("Interstitial shown", Game.Log(ads.ShowInterstitial));
        Assert.DoesNotContain("Interstitial shown", Game.Log(ads.ShowInterstitial));
        Game.Do("wait 1500");
        Assert.Contains("Interstitial shown", Game.Log(ads.ShowInterstitial));
    }
}
