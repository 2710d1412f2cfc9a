/*
 * Drive the pause, restart, sound and about menus by sending messages to scene objects. Each test
 * starts with Load of a scene, and Host.Play advances the game by the given seconds of frames. The
 * tests then check which buttons are found, Time.timeScale, the audio sources, saved settings and
 * console output.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest {

    [Fact]
    public void PauseFreezesTimeResumeGoesOnRestartRunsAgain() {
        Load("main");
        Host.Play(1f);
        var manager = Find("GameManager");
        var music = Get<AudioSource>("Audio Music Src");
        manager.SendMessage("Pause");
        Assert.NotNull(Find("Pause Fader"));
        Assert.NotNull(Find("Resume Button"));
        Assert.Null(Find("Pause Button"));
        Assert.Equal(0f, Time.timeScale);
        Assert.False(music.isPlaying);
        string score = Get<Text>("Score").text;
        // With timeScale at zero, two seconds of frames must leave the score text exactly as it
        // was.
        Host.Play(2f);
        Assert.Equal(score, Get<Text>("Score").text);
        manager.SendMessage("Resume");
        Assert.Null(Find("Pause Fader"));
        Assert.True(music.isPlaying);
        Host.Play(1f);
        Assert.NotEqual(score, Get<Text>("Score").text);
        manager.SendMessage("Pause");
        var player = Find("Player");
        // Restarting from the paused state must build a new Player and put timeScale back to 1.
        manager.SendMessage("RestartGame");
        Assert.NotSame(player, Find("Player"));
        Assert.Equal(1f, Time.timeScale);
        Host.Play(1f);
        // A score of 9 to 11 after one second shows the count began again at the restart and did
        // not go on from the earlier run.
        Assert.InRange(int.Parse(Get<Text>("Score").text), 9, 11);
    }

    [Fact]
    public void SoundOffAndOnSetBothSourcesAndTheButtons() {
        Load("main");
        var manager = Find("GameManager");
        var music = Get<AudioSource>("Audio Music Src");
        var sound = Get<AudioSource>("Audio Sound Src");
        Assert.Equal(0.7f, music.volume);
        manager.SendMessage("SoundOff");
        // A Volume of 1 in PlayerPrefs stands for sound off, and 0, further down, for on.
        Assert.Equal(1, PlayerPrefs.GetInt("Volume"));
        Assert.Equal((0f, 0f), (music.volume, sound.volume));
        Assert.NotNull(Find("Sound Off Button"));
        Assert.Null(Find("Sound On Button"));
        // PlayerPrefs outlives the scene load, so the reloaded scene starts muted.
        Load("main");
        Assert.Equal(0f, Get<AudioSource>("Audio Music Src").volume);
        Find("GameManager").SendMessage("SoundOn");
        Assert.Equal(0, PlayerPrefs.GetInt("Volume"));
        Assert.Equal(0.7f, Get<AudioSource>("Audio Sound Src").volume);
        Assert.NotNull(Find("Sound On Button"));
        Assert.Null(Find("Sound Off Button"));
    }
}

public class AboutTests : SceneTest {

    [Fact]
    public void AboutOpensBothLinksAndGoesBackToTheRoad() {
        Load("about");
        var about = Find("About");
        // Output captures console text, where the OpenURL stub prints each address.
        Assert.Contains("OpenURL: https://artist.example/profile", Output(() => about.SendMessage("LinkToPixel")));
        Assert.Contains("OpenURL: https://developer.example/profile", Output(() => about.SendMessage("LinkToTwitter")));
        about.SendMessage("ExitAbout");
        Assert.NotNull(Find("Player"));
    }
}
