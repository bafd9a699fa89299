/*
 * Checks that each scene plays its own music clip and that the music button mutes the music, saves
 * that choice and restores it on a later launch. Also checks that the finish cheer plays only
 * while sound is on.
 */
using UnityEngine;
using Xunit;
using static Play;

public class SoundTests
{
    [Fact]
    public void MusicPlaysTheScenesClipAndTheMusicButtonMutesIt()
    {
        var prefs = NewPrefs();
        Launch(prefs);
        Assert.Equal("home", Music.clip.name);
        Assert.True(Music.isPlaying);
        Lines("_NextVanvas", "_SelectMap 1", "_NextVanvas", "_SelectCar 1", "_SelectLevelButton 1");
        Assert.Equal("city", Music.clip.name);
        Lines("_MusicButton");
        Assert.True(Music.mute);
        Lines("_MusicButton");
        Assert.False(Music.mute);
        Lines("_HomeButton");
        Assert.Equal("home", Music.clip.name);
        // Going home keeps a single MusicManager and switches back to the home clip; map 2 level 8
        // then plays jungle.
        Assert.Single(Object.FindObjectsOfType(typeof(MusicManager)));
        Lines("_NextVanvas", "_SelectMap 2", "_NextVanvas", "_SelectCar 5", "_SelectLevelButton 8");
        Assert.Equal("jungle", Music.clip.name);

        Lines("_MusicButton");
        // The third press turns music off and saves that, so a relaunch on the same prefs stays
        // silent until the button turns music back on.
        Launch(prefs);
        Assert.False(Music.isPlaying);
        Lines("_MusicButton");
        Assert.True(Music.isPlaying);
    }

    [Fact]
    public void TheCheerPlaysOnlyWhileSoundIsOn()
    {
        ToRace(1, 1, 1);
        Lines("enter Finish");
        Assert.Equal("cheer", Sound.clip.name);
        Assert.True(Sound.isPlaying);

        Launch();
        // Sound is turned off before the race, so the finish cheer does not play.
        Lines("_SoundButton", "_NextVanvas", "_SelectMap 1", "_NextVanvas", "_SelectCar 1", "_SelectLevelButton 1", "enter Finish");
        Assert.False(Sound.isPlaying);
    }
}
