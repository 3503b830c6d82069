using UnityEngine;
using Xunit;

public class StartUpTests
{
    [Fact]
    public void MuteButtonFlipsTheSettingTheIconAndTheMusic()
    {
        Engine.Reset();
        GameObject func = new GameObject("Func");
        AudioSource music = func.AddComponent<AudioSource>();
        func.SetActive(false);
        func.AddComponent<Func>()._audio = new[] { new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip() };
        func.SetActive(true);
        GameObject mute = new GameObject("Mute");
        new GameObject("Icon").transform.SetParent(mute.transform);
        UISprite icon = mute.transform.GetChild(0).gameObject.AddComponent<UISprite>();
        StageCTL stage = new GameObject("StageCTL").AddComponent<StageCTL>();
        stage._btnMute = mute;
        Engine.Frame();
        Assert.Equal("unMute", icon.spriteName);

        stage._mute();
        Assert.Equal(1, Func._instance.IsMute);
        Assert.Equal("Mute", icon.spriteName);
        Assert.False(music.enabled);

        stage._mute();
        Assert.Equal(0, Func._instance.IsMute);
        Assert.Equal("unMute", icon.spriteName);
        Assert.True(music.enabled);
    }
}
