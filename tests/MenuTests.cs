/*
 * Checks the menu side of the game: defaults saved on the first start and read back on a later
 * start with the same prefs file, the canvas order, the car carousel, buying cars and levels, and
 * starting a level scene. Each test moves through Play's Launch, Lines, ToCars and ToRace, then
 * reads state back from PlayerPrefs, UIManager fields and the shown UI objects.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Play;

public class MenuTests
{
    [Fact]
    public void FirstStartSavesTheDefaultsAndASecondStartKeepsWhatWasSaved()
    {
        var prefs = NewPrefs();
        var ui = Launch(prefs);
        Assert.Equal("0", ui.textCoin.text);
        // Defaults open the first car and first level of each map, Car1 and Car5, Level1 and
        // Level8, since map 1 holds cars 1 to 4 and levels 1 to 7 and map 2 holds cars 5 to 8 and
        // levels 8 to 14.
        Assert.Equal(new[] { 1, 0, 0, 0, 1, 0, 0, 0 }, Enumerable.Range(1, 8).Select(i => PlayerPrefs.GetInt("Car" + i)));
        Assert.Equal(new[] { 1, 0, 1, 0 }, new[] { 1, 2, 8, 9 }.Select(i => PlayerPrefs.GetInt("Level" + i)));
        Assert.Contains("MoPub showBanner banner", Log.ToString());
        Assert.Contains("MoPub showAd interstitial-on-start", Log.ToString());
        Assert.Contains("Analytics screen Main Menu Screen", Log.ToString());
        Assert.True(Shown("CanvasMainMenu"));

        // 100 coins minus the car 2 price of 85 leaves 15; the second Launch reuses the same prefs
        // file, so the coins and the bought car survive the restart.
        Lines("_PlussCoin 100", "_NextVanvas", "_SelectMap 1", "_NextVanvas", "_SelectCar 2", "_SelectCarToBuy 85", "_BuyButton");
        ui = Launch(prefs);
        Assert.Equal("15", ui.textCoin.text);
        Assert.Equal(1, PlayerPrefs.GetInt("Car2"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level1"));
    }

    [Fact]
    public void TheCanvasesGoForwardToTheLevelSelectionAndBackToTheMainMenu()
    {
        Launch();
        Lines("_PlayButton");
        Assert.True(Shown("CanvasSelectMap"));
        Assert.False(Shown("CanvasMainMenu"));

        Launch();
        var canvases = new[] { "CanvasMainMenu", "CanvasSelectMap", "CanvasSelectCar", "CanvasSelectLevel" };
        // Three forward steps go from the main menu at index 0 to the level canvas at 3, and three
        // back steps return to 0; Single also fails if two canvases are shown at once.
        var steps = new[] { "_NextVanvas", "_NextVanvas", "_NextVanvas", "_BackCanvas", "_BackCanvas", "_BackCanvas" };
        var expected = new[] { 1, 2, 3, 2, 1, 0 };
        for (int i = 0; i < steps.Length; i++)
        {
            Lines(steps[i]);
            Assert.Equal(canvases[expected[i]], canvases.Single(Shown));
        }
    }

    [Fact]
    public void AMapShowsItsCarsAndLevelsWithoutTheLocksOfOwnedCarsAndOpenLevels()
    {
        ToCars(1);
        // A star marks each item whose lock is shown; only the default car and level of each map
        // are open.
        Assert.Contains("cars: 1 2* 3* 4* at x 0 | levels: 1 2* 3* 4* 5* 6* 7* (* locked)", Game.Screen());
        Lines("_SelectMap 2");
        Assert.Contains("cars: 5 6* 7* 8* at x 0 | levels: 8 9* 10* 11* 12* 13* 14* (* locked)", Game.Screen());
    }

    [Fact]
    public void ASwipeMovesTheCarouselOneCarWithinItsBoundsAndBlocksChoosingForTwoSeconds()
    {
        var ui = ToCars(1);
        float X() => (float)Math.Round(ui.CarControll.transform.position.x);
        // Each swipe moves the carousel 1100 units; at x 0 a right swipe has nowhere to go, so x
        // stays 0.
        Lines("swipe right", "wait 2");
        Assert.Equal(0, X());
        // A select press right after a swipe is ignored, so the car canvas stays up.
        Lines("swipe left", "_SelectCar 1");
        Assert.True(Shown("CanvasSelectCar"));
        Lines("wait 2");
        Assert.Equal(-1100, X());
        // Two quick swipes from -1100 move only one car, to -2200, because the second falls in the
        // blocked two seconds; otherwise the carousel would reach -3300.
        Lines("swipe left", "swipe left", "wait 3");
        Assert.Equal(-2200, X());
        Lines("_SelectCar 1");
        Assert.True(Shown("CanvasSelectLevel"));
    }

    [Fact]
    public void AnOwnedCarGoesOnToTheLevelsAndOneNotOwnedStays()
    {
        var ui = ToCars(1);
        // Car 2 is still locked, so it becomes the selection but the car canvas stays; car 1 is
        // owned and moves on to the levels.
        Lines("_SelectCar 2");
        Assert.True(Shown("CanvasSelectCar"));
        Assert.Equal(2, ui.playerSelection.car);
        Lines("_SelectCar 1");
        Assert.True(Shown("CanvasSelectLevel"));
        Assert.Equal(1, ui.playerSelection.car);
    }

    [Fact]
    public void BuyingACarPaysAndUnlocksItOrShowsTheBuyFailDialogWhenCoinsAreShort()
    {
        var ui = ToCars(1);
        // With 0 coins the price of 85 cannot be paid, so the fail dialog shows and Car2 stays 0;
        // after 100 coins are added, the same purchase leaves 15 and hides the car's lock.
        Lines("_SelectCar 2", "_SelectCarToBuy 85");
        Assert.True(Shown("DialogBuyCar"));
        Assert.Equal("85", ui.textPriceOfCar.text);
        Lines("_BuyButton");
        Assert.True(Shown("DialogBuyFail"));
        Assert.Equal(0, PlayerPrefs.GetInt("Car2"));

        Lines("_PlussCoin 100", "_BuyButton");
        Assert.Equal("15", ui.textCoin.text);
        Assert.Equal(1, PlayerPrefs.GetInt("Car2"));
        Assert.False(Shown("DialogBuyCar"));
        Assert.False(Shown("LockCar2"));
        Lines("_SelectCar 2");
        Assert.True(Shown("CanvasSelectLevel"));
    }

    [Fact]
    public void AnOpenLevelStartsItsSceneAndALockedOneStays()
    {
        // Level 2 is locked on a fresh start, so ToRace stays on the level canvas in UIScene; the
        // open level 1 then loads build index 1 with the chosen car.
        ToRace(1, 1, 2);
        Assert.Equal("UIScene", SceneManager.GetActiveScene().name);
        Assert.True(Shown("CanvasSelectLevel"));
        Lines("_SelectLevelButton 1");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.True(Shown("CanvasGamePlay"));
        Assert.Equal("Car1", Car.name);
    }

    [Fact]
    public void BuyingALevelThroughTheVideoOpensTheChosenLevel()
    {
        ToRace(1, 1, 3);
        // The level purchase unlocks Level3 and hides its lock; the gameplay-end interstitial is
        // expected in the log, as no rewarded video ever loads.
        Lines("_BuyButtonLevel");
        Assert.Equal(1, PlayerPrefs.GetInt("Level3"));
        Assert.False(Shown("UnLevel3"));
        Assert.Contains("MoPub showAd interstitial-on-gameplay-end", Log.ToString());
        Lines("_SelectLevelButton 3");
        Assert.Equal("Level3", SceneManager.GetActiveScene().name);
    }
}
