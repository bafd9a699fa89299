/*
 * Drives the pause, setting, about, rate and ad dialogs through Play, then checks which dialog
 * objects are shown, the game time, the saved settings and the ad and page lines the game logs or
 * prints. Each test starts from a fresh launch or race.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class DialogTests
{
    [Fact]
    public void PauseStopsGameTimeAndEachCloseHidesItsDialogAboutBackToSettings()
    {
        ToRace(1, 1, 1);
        var info = Car.GetComponent<CarController>().playerInfo;
        Lines("_PauseButton");
        Assert.True(Shown("DialogPause"));
        // With time scale 0 the race timer must not move, so after a one-second wait
        // playerInfo.time still equals the value read before the wait.
        Assert.Equal(0, Time.timeScale);
        var time = info.time;
        Lines("wait 1");
        Assert.Equal(time, info.time);
        // Closing hides the pause dialog; the next steps pause again to check that Continue, and
        // then TimeScale1, each let the timer run again.
        Lines("_CloseDialogButton");
        Assert.False(Shown("DialogPause"));
        Lines("_PauseButton", "_Continue", "wait 1");
        Assert.False(Shown("DialogPause"));
        Assert.True(info.time > time);
        time = info.time;
        Lines("_PauseButton", "_TimeScale1", "wait 1");
        Assert.True(info.time > time);

        // Closing About returns to the settings dialog under it rather than closing both, so a
        // second close is needed to hide DialogSetting.
        Lines("_SettingButton", "_AboutButton", "_CloseDialogButton");
        Assert.False(Shown("DialogAbout"));
        Assert.True(Shown("DialogSetting"));
        Lines("_CloseDialogButton");
        Assert.False(Shown("DialogSetting"));
    }

    [Fact]
    public void TheSoundAndMusicButtonsSwitchTheSettingAndItsIcons()
    {
        var ui = Launch();
        // Sound starts on, so the first press turns it off: the field and the saved int become 0
        // and the off icon shows, and a second press sets it back to 1.
        Lines("_SettingButton", "_SoundButton");
        Assert.True(Shown("Non_Sound_Setting"));
        Assert.Equal(0, ui._sound);
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Lines("_SoundButton");
        Assert.False(Shown("Non_Sound_Setting"));
        Assert.Equal(1, ui._sound);

        Lines("_MusicButton");
        Assert.True(Shown("Non_Music_Setting"));
        Assert.Equal(0, PlayerPrefs.GetInt("Music"));
        Lines("_MusicButton", "_AboutButton");
        Assert.False(Shown("Non_Music_Setting"));
        Assert.True(Shown("DialogAbout"));
    }

    [Fact]
    public void RateOpensTheStorePageOrClosesAndMoreGamesOpensTheDeveloperPage()
    {
        Launch();
        Lines("_RateButton");
        Assert.True(Shown("DialogRate"));
        // Ok hides the dialog and writes an open line for the store page to standard output, which
        // Play keeps in Printed.
        Lines("_OkRate");
        Assert.False(Shown("DialogRate"));
        Assert.Contains("open https://play.google.com/store/apps/details?id=YOUR_APP_ID", Printed.ToString());
        Lines("_RateButton", "_NoRate");
        Assert.False(Shown("DialogRate"));
        Lines("_MoreGameButton");
        Assert.Contains("open https://play.google.com/store/apps/developer?id=Example+Studio", Printed.ToString());
    }

    [Fact]
    public void TheAdButtonsShowTheirAdsAndTheVideoFallsBackToAnInterstitial()
    {
        var ui = Launch();
        // Clearing the log drops the banner and interstitial calls made at start, so only calls
        // caused by the lines below are compared.
        Log.GetStringBuilder().Clear();
        Lines("bannercall", "intersitialcallss", "intersitalcallgp", "rewarded", "_WatchVideo");
        // Each MoPub line loses its six-character prefix before the in-order comparison; the
        // closing interstitial and the not-loaded message fit VideoReward.isVideoLoaded always
        // returning false.
        Assert.Equal(new[] { "showBanner banner", "showAd interstitial-on-start", "showAd interstitial-on-gameplay-end",
            "requestRewardVideo rewarded-on-skip-level", "showRewardVideo rewarded-on-skip-level", "showAd interstitial-on-gameplay-end" },
            Log.ToString().Split('\n').Where(l => l.StartsWith("MoPub ")).Select(l => l.Substring(6).Trim()));
        Assert.Contains("Rewarded Video not Loaded", Log.ToString());

        Lines("AAAAA");
        Assert.True(Shown("DialogLevelComplite"));
        Assert.Equal("12", ui.textCoin.text);
    }
}
