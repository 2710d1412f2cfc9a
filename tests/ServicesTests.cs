/*
 * Drives the main scene's GameManager by message. It checks the session counter under SessionID,
 * when an ad shows, and what the Play Games stub records and prints on sign-in, including the
 * connection alert's timing when sign-in fails.
 */
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class ServicesTests : SceneTest {

    static void Send(string message) => Find("GameManager").SendMessage(message);

    [Fact]
    public void SeventhSessionShowsTheAdAndResetsTheCounter() {
        Load("main");
        for (int i = 1; i <= 6; i++) {
            // Sessions one to six only count up, and no ad text may appear.
            Assert.DoesNotContain("Ad shown", Output(() => Send("CountSession")));
        }
        Assert.Equal(6, PlayerPrefs.GetInt("SessionID"));
        Assert.Contains("Ad shown", Output(() => Send("CountSession")));
        Assert.Equal(0, PlayerPrefs.GetInt("SessionID"));
    }

    [Fact]
    public void WithoutAReadyAdTheCounterGrowsAndWithPremiumNoAdShows() {
        Load("main");
        // Starting at 6, two sessions with no ready ad pass the point where an ad would show, so
        // the counter keeps growing to 8 instead of resetting.
        PlayerPrefs.SetInt("SessionID", 6);
        Advertisement.ready = false;
        Send("CountSession");
        Send("CountSession");
        Assert.Equal(8, PlayerPrefs.GetInt("SessionID"));
        Advertisement.ready = true;
        // With the ad ready, Premium set to 1 still holds it back and the count reaches 9;
        // clearing Premium lets the next session show it and reset the count to 0.
        PlayerPrefs.SetInt("Premium", 1);
        Assert.DoesNotContain("Ad shown", Output(() => Send("CountSession")));
        Assert.Equal(9, PlayerPrefs.GetInt("SessionID"));
        PlayerPrefs.SetInt("Premium", 0);
        Assert.Contains("Ad shown", Output(() => Send("CountSession")));
        Assert.Equal(0, PlayerPrefs.GetInt("SessionID"));
    }

    [Fact]
    public void LeaderboardSignsInReportsTheHighScoreAndShowsIt() {
        PlayerPrefs.SetInt("High Score", 420);
        Load("main");
        string shown = Output(() => Send("GPGLoginLeaderBoard"));
        Assert.Equal(420, PlayGamesPlatform.Instance.scores["LEADERBOARD_ID"]);
        Assert.Contains("Leaderboard LEADERBOARD_ID: best score 420", shown);
    }

    [Fact]
    public void AchievementsScreenShowsWhatARunUnlocked() {
        Load("main");
        // A collision between the player and a car is the run event expected to unlock
        // ACHIEVEMENT_ID_1.
        Host.Contact(Find("Player"), Spawn("Car", 0, -1));
        Assert.Contains("Achievements: ACHIEVEMENT_ID_1", Output(() => Send("GPGLoginAchievs")));
    }

    [Theory]
    [InlineData("GPGLoginLeaderBoard")]
    [InlineData("GPGLoginAchievs")]
    public void FailedSignInFlashesTheConnectionAlert(string handler) {
        Load("main");
        PlayGamesPlatform.connected = false;
        string shown = Output(() => Send(handler));
        Assert.DoesNotContain("Leaderboard", shown);
        Assert.DoesNotContain("Achievements", shown);
        // The alert appears late and briefly: absent at 0.05 s, present at 0.15 s and gone by 0.65
        // s.
        Host.Play(0.05f);
        Assert.Null(Find("Connection Alert"));
        Host.Play(0.1f);
        Assert.NotNull(Find("Connection Alert"));
        Host.Play(0.5f);
        Assert.Null(Find("Connection Alert"));
    }
}
