/*
 * Plays level races through Play and checks the timer, coins, camera, finish, the level-complete
 * and level-fail dialogs, stars, unlocking and the Next, Retry and Home buttons. Stars counts how
 * many of the three star objects are shown.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Play;

public class RaceTests
{
    static int Stars() => new[] { "Star1", "Star2", "Star3" }.Count(Shown);

    [Fact]
    public void TheRaceCountsTimeAndCoinsAndTheFinishCompletesTheLevelASecondLater()
    {
        var ui = ToRace(1, 1, 1);
        var car = Car.GetComponent<CarController>();
        var camera = GameObject.FindWithTag("MainCamera").GetComponent<CameraController>();
        // The car is moved to (7, 3), so after twelve seconds the camera is expected at that x and
        // y, and the timer reads 12.
        car.transform.position = new Vector3(7, 3);
        Lines("wait 12", "enter Coin");
        Assert.Equal((7f, 3f), (camera.transform.position.x, camera.transform.position.y));
        Assert.Equal(1, car.playerInfo.coinInPlay);
        Assert.Null(GameObject.Find("Coin"));

        // The finish mutes the car, stops the camera and plays the cheer, but the complete dialog
        // is not shown at once; it appears within the next two seconds.
        Lines("enter Finish");
        Assert.Equal(0, car.audioPlayer.volume);
        Assert.False(camera.move);
        Assert.Equal("cheer", Sound.clip.name);
        Assert.True(Sound.isPlaying);
        Assert.False(Shown("DialogLevelComplite"));
        Lines("wait 2");
        Assert.True(Shown("DialogLevelComplite"));
        Assert.Equal("Time: 12", ui.textTimeComplete.text);
        Assert.Equal("Coins 1", ui.textCoinPlay.text);
        Assert.Equal("Level 1", ui.textLevelComplete.text);
        // Twelve seconds on level 1 earns three stars; the one coin is added to the total and
        // Level2 is unlocked.
        Assert.Equal(3, Stars());
        Assert.Equal("1", ui.textCoin.text);
        Assert.Equal(1, PlayerPrefs.GetInt("Level2"));
    }

    [Fact]
    public void LevelCompleteGivesStarsByTheLevelsTimesAndTheLastLevelOpensNoNextOne()
    {
        ToRace(1, 1, 1);
        // On level 1, 25 s gives three stars, 30 s two and 31 s one; each retry returns to level
        // 1, and each completion moves the selection to level 2 while time stays stopped.
        foreach (var (time, stars) in new[] { (25, 3), (30, 2), (31, 1) })
        {
            Lines("_RetryButton", "_LevelComplete " + time + " 0");
            Assert.Equal(stars, Stars());
            Assert.Equal(0, Time.timeScale);
            Assert.Equal(2, UIManager.Instance.playerSelection.level);
        }

        var ui = ToRace(2, 5, 14);
        // Level 14 is the last of map 2: 81 s gives two stars, the selection stays 14, no Level15
        // key is written, and the 3 coins bring the fresh total to 3.
        Lines("_BuyButtonLevel", "_SelectLevelButton 14", "_LevelComplete 81 3");
        Assert.Equal(2, Stars());
        Assert.Equal(14, ui.playerSelection.level);
        Assert.False(PlayerPrefs.HasKey("Level15"));
        Assert.Equal("3", ui.textCoin.text);
    }

    [Fact]
    public void AfterARaceNextStartsTheNextLevelRetryRestartsAndHomeReturnsToTheMainMenu()
    {
        ToRace(1, 1, 1);
        Lines("wait 3", "_LevelComplete 3 0", "_NextButton");
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
        Assert.False(Shown("DialogLevelComplite"));
        Assert.Equal(1, Time.timeScale);
        var car = Car.GetComponent<CarController>();
        // Next loads Level2 with time scale 1 and a new timer that starts near 0.
        Assert.True(car.playerInfo.time < 0.1f);

        Lines("wait 1", "_LevelFail 1", "_RetryButton");
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
        // Retry reloads the scene, so a new CarController replaces the old one.
        Assert.NotSame(car, Car.GetComponent<CarController>());
        Assert.False(Shown("DialogLevelFail"));
        Lines("_PauseButton", "_RetryButton");
        Assert.False(Shown("DialogPause"));
        Assert.Equal(UIManager.DialogStatus.NON, UIManager.Instance.dialogStatus);

        Lines("_PauseButton", "_HomeButton");
        Assert.False(Shown("DialogPause"));
        Assert.Equal(UIManager.DialogStatus.NON, UIManager.Instance.dialogStatus);
        Assert.Equal("UIScene", SceneManager.GetActiveScene().name);
        Assert.True(Shown("CanvasMainMenu"));
        Assert.False(Shown("CanvasGamePlay"));
        // Home goes back to UIScene without creating a second UIManager and restores time scale 1.
        Assert.Single(Object.FindObjectsOfType(typeof(UIManager)));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void LevelFailShowsTheLevelAndTimeAndStopsGameTime()
    {
        var ui = ToRace(1, 1, 1);
        Lines("_LevelFail 40");
        Assert.True(Shown("DialogLevelFail"));
        Assert.Equal("Time: 40", ui.textTimeFail.text);
        Assert.Equal("Level 1", ui.textLevelFail.text);
        Assert.Equal(0, Time.timeScale);
    }
}
