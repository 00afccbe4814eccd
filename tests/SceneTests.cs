/*
 * Each fact starts a scene through Level, Host.Start or Engine.Load, steps it with Host.Run, and
 * checks scene names, object activity, UI state or the ad stub's fields. PlayerPrefs carry over
 * between facts, so the ones that need a first run clear them first.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;
using static Game;

public class SceneTests
{
    [Fact]
    public void AfterATurnTheCameraChildEasesBackAndTheBackgroundScrolls()
    {
        Level();
        Host.Run("d 60");
        // Walking right shifts the background's texture offset.
        Assert.NotEqual(0f, Find<Renderer>("Background").material.mainTextureOffset.x);
        Host.Run("a");
        // Turning pushes the camera child past 0.9, and within 60 steps it eases back near 0.
        Assert.True(CameraControl.Instance.chil.localPosition.x > 0.9f);
        Host.Run("wait 60");
        Assert.InRange(CameraControl.Instance.chil.localPosition.x, 0f, 0.1f);
    }

    [Fact]
    public void SoundsPlayOnlyWithTheSoundSettingOn()
    {
        Level();
        Assert.Contains("sound button", Host.Run("click"));
        PlayerPrefs.SetString("sound", "Off");
        // The sound setting is read on load, so the level is reloaded after it is set Off.
        Engine.Load("Play 0");
        Assert.False(Find("Audio").activeSelf);
        Assert.DoesNotContain("sound", Host.Run("click") + Host.Run("space"));
    }

    [Fact]
    public void AnEffectGoesAfterItsDelay()
    {
        Level();
        Host.Run("d 40");
        Assert.NotNull(Find("CoinEffect(Clone)"));
        Host.Run("wait 25");
        Assert.Null(Find("CoinEffect(Clone)"));
    }

    [Fact]
    public void ThePlayerLoadsTheGameOverInterstitial()
    {
        Assert.Equal("gameover", Level().interadControl.loadedPlacement);
    }

    [Fact]
    public void TheSplashShowsItsTwoImagesThenTheMenuAfterFiveSeconds()
    {
        PlayerPrefs.DeleteAll();
        Host.Start();
        Image splash = Find<Image>("Splash");
        Assert.Equal("sp1", splash.sprite.name);
        Host.Run("wait 5");
        Assert.Equal("sp2", splash.sprite.name);
        // sp2 shows after 5 steps, and Loading comes after 245 steps in all, about five seconds.
        Host.Run("wait 240");
        Assert.Equal("Loading", Engine.Scene);
        Host.Run("wait 10");
        Assert.Equal("Menu", Engine.Scene);
    }

    [Fact]
    public void TheOverlayLoadsAnUnlockedLevelOnlyAndGoesHome()
    {
        PlayerPrefs.DeleteAll();
        Host.Start("Menu");
        Assert.Equal(0, PlayerPrefs.GetInt("unlocklevel"));
        Assert.True(PlayerPrefs.HasKey("Coin"));
        GameObject overlay = Find("Loading");
        Assert.False(overlay.activeSelf);
        // Level 3 is still locked, so the overlay shows but the scene stays Menu.
        Host.Run("play 3");
        Assert.True(overlay.activeSelf);
        Host.Run("wait 60");
        Assert.Equal("Menu", Engine.Scene);
        Assert.False(overlay.activeSelf);
        Host.Run("play 0");
        Host.Run("wait 30");
        Assert.Equal("Play 0", Engine.Scene);
        Assert.True(overlay.activeSelf);
        Host.Run("wait 30");
        Assert.False(overlay.activeSelf);
        Host.Run("home");
        Host.Run("wait 30");
        Assert.Equal("Menu", Engine.Scene);
        Host.Run("wait 30");
        // The overlay from before going home is destroyed and compares equal to null, and exactly
        // one new Loading remains.
        Assert.True(overlay == null);
        Assert.Single(Engine.Objects, o => o.name == "Loading");
    }

    [Fact]
    public void RateShowsOnePopupForOneAndTheOtherOtherwise()
    {
        Host.Start("Menu");
        Assert.Contains("open: RateHorizontal(Clone)", Host.Run("rate 1"));
        Assert.Contains("RateVertical(Clone)", Host.Run("rate 2"));
    }

    [Fact]
    public void TheRewardedVideoIsShownWhenReady()
    {
        Host.Start("Menu");
        // Clearing shown first makes the assertion see only this request.
        Advertisement.shown = null;
        Host.Run("ad");
        Assert.Equal("rewardedVideo", Advertisement.shown);
    }

    [Fact]
    public void TheMoreGamesItemRingsOnceAfterItsIdle()
    {
        Host.Start("Menu");
        Host.Run("wait 1");
        Animator ring = Find<Animator>("MoreGame");
        Assert.Equal("idle", ring.currentState);
        // The ring state comes 39 to 100 steps after the idle state was seen.
        Assert.InRange(Until(() => ring.currentState == "rung"), 39, 100);
    }
}
