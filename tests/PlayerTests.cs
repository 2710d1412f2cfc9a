/*
 * Exercise the player car in the main scene: steering and its road limits, the winter skid, coins,
 * the four power-ups and their timers, crashes and the high score. Touch reports a contact with
 * the player through Host.Contact, and Pick spawns a power-up at (0, -1) and touches it. The
 * checks then play seconds of frames and read positions, static PlayerController fields,
 * PlayerPrefs, texts and achievement progress.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : SceneTest {

    GameObject Player => Find("Player");

    float X => Player.transform.position.x;

    void Touch(GameObject other) => Host.Contact(Player, other);

    GameObject Pick(string powerUp) {
        Load("main");
        var pickup = Spawn(powerUp, 0, -1);
        Touch(pickup);
        Assert.False(pickup.activeSelf);
        return pickup;
    }

    [Fact]
    public void SteeringMovesTiltsAndStraightensWithOnePuffPerPress() {
        Load("main");
        Player.SendMessage("controllerLeftDown");
        Host.Play(0.3f);
        // 0.3 s of holding left puts X between -2.0 and -1.5 and tilts the car to a positive z
        // rotation.
        Assert.InRange(X, -2.0f, -1.5f);
        Assert.True(Player.transform.rotation.z > 0.05f);
        Assert.Equal("steer", Get<AudioSource>("Audio Sound Src").lastOneShot.name);
        Host.Play(1f);
        Assert.Equal(2, Host.Objects.Count(go => go.name == "Dust(Clone)"));
        Player.SendMessage("controllerLeftUp");
        float released = X;
        Host.Play(1f);
        // Outside winter the car stops dead on release and straightens within a second.
        Assert.Equal(released, X);
        Assert.True(Player.transform.rotation.z < 0.01f);
    }

    [Fact]
    public void SteeringStopsAtTheRoadEdges() {
        Load("main");
        Player.SendMessage("controllerLeftDown");
        Host.Play(2f);
        // The limits differ: left stops between -3.33 and -3.2, right between 3.5 and 3.63.
        Assert.InRange(X, -3.33f, -3.2f);
        Player.SendMessage("controllerLeftUp");
        Player.SendMessage("controllerRightDown");
        Host.Play(3f);
        Assert.InRange(X, 3.5f, 3.63f);
    }

    [Fact]
    public void InWinterTheCarSkidsAfterRelease() {
        Load("main");
        PlayerController.winter = true;
        Player.SendMessage("controllerRightDown");
        Host.Play(0.2f);
        Player.SendMessage("controllerRightUp");
        float released = X;
        Host.Play(0.5f);
        // In winter the car drifts on after release, by 0.5 to 0.75 units in the next 0.5 s.
        Assert.InRange(X - released, 0.5f, 0.75f);
    }

    [Fact]
    public void CoinIsCollected() {
        Load("main");
        var coin = Spawn("Money", 0, -1);
        Touch(coin);
        Assert.False(coin.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Money"));
        Assert.Equal("1", Get<Text>("Coins").text);
        Assert.Equal("coin", Get<AudioSource>("Audio Sound Src").lastOneShot.name);
    }

    [Fact]
    public void ShieldRamsCarsAndPoliceFor12Point8Seconds() {
        Pick("PowerUp1");
        Assert.True(Find("Shield").activeSelf);
        // 12.7 s is still inside the shield's time, so the car and the police are rammed away and
        // the speed stays 1. Another 0.2 s passes 12.8 s, and then the shield must be gone.
        Host.Play(12.7f);
        var car = Spawn("Car", 0, -1);
        Touch(car);
        Assert.False(car.activeSelf);
        Assert.Equal(1, PlayerController.globalSpeed);
        var police = Spawn("Police", 0, -1);
        Touch(police);
        Assert.False(police.activeSelf);
        Assert.Equal(100, PlayGamesPlatform.Instance.progress["ACHIEVEMENT_ID_7"]);
        Host.Play(0.2f);
        Assert.Null(Find("Shield"));
        Assert.False(PlayerController.globalPowerUpOne);
        Assert.InRange(int.Parse(Get<Text>("Score").text), 147, 150);
    }

    [Fact]
    public void NitroDoublesSpeedForEightSeconds() {
        Pick("PowerUp2");
        // After one frame, speed 2 gives steering 8, road 22 and a nitro emission of 32. Eight
        // seconds later these are back to 1, 6 and 12.
        Host.Play(1 / 60f);
        Assert.Equal(2, PlayerController.globalSpeed);
        Assert.Equal(8, Get<PlayerController>("Player").steeringSpeed);
        Assert.Equal(22f, Get<BackgroundController>("Road").speed);
        Assert.Equal(32f, Get<ParticleSystem>("Nitro").emission.rateOverTime);
        Host.Play(8f);
        Assert.Equal(1, PlayerController.globalSpeed);
        Assert.Equal(6, Get<PlayerController>("Player").steeringSpeed);
        Assert.Equal(12f, Get<BackgroundController>("Road").speed);
    }

    [Fact]
    public void MagnetIsOnFor12Seconds() {
        Pick("PowerUp3");
        Assert.True(Find("Magnet").activeSelf);
        // On at 11.9 s and off at 12.1 s, which pins the end near 12 s.
        Host.Play(11.9f);
        Assert.True(PlayerController.globalPowerUpThree);
        Host.Play(0.2f);
        Assert.Null(Find("Magnet"));
    }

    [Fact]
    public void GunFiresTwoBulletsEvery0Point2SecondsAndPoolsThem() {
        Pick("PowerUp4");
        Assert.True(Find("Gun").activeSelf);
        Host.Play(0.32f);
        Assert.Equal(2, Active("Bullet(Clone)"));
        Host.Play(0.2f);
        Assert.Equal(4, Active("Bullet(Clone)"));
        Host.Play(3f);
        Assert.InRange(Active("Bullet(Clone)"), 4, 6);
        // After three more seconds, spent bullets have gone back to the pool: four to six are
        // active and at most eight clones exist in all.
        Assert.InRange(Host.Objects.Count(go => go.name == "Bullet(Clone)"), 4, 8);
        Host.Play(7f);
        Assert.Null(Find("Gun"));
    }

    [Fact]
    public void CrashIntoACarEndsTheRun() {
        Load("main");
        Host.Play(3f);
        Touch(Spawn("Car", 0, -1));
        // A car hit without the shield stops everything: speed 0, the crashed sprite, no spawner
        // left to find, and achievement 1 complete.
        Assert.Equal(0, PlayerController.globalSpeed);
        Assert.Equal("crashed", Get<SpriteRenderer>("PlayerSprite").sprite.name);
        Assert.Null(Find("Spawner A"));
        Assert.Null(Find("Spawner B"));
        Assert.Null(Find("Spawner"));
        Assert.Equal(100, PlayGamesPlatform.Instance.progress["ACHIEVEMENT_ID_1"]);
        int score = PlayerPrefs.GetInt("High Score");
        Assert.InRange(score, 29, 31);
        Host.Play(0.75f);
        Assert.Null(Find("Crash Canvas"));
        Host.Play(0.1f);
        // The crash canvas appears between 0.75 and 0.85 s after the crash and replaces the score
        // text.
        Assert.NotNull(Find("Crash Canvas"));
        Assert.Null(Find("Score"));
        Host.Play(5f);
        Assert.Equal(score, PlayerPrefs.GetInt("High Score"));
    }

    [Theory]
    [InlineData("Police", false)]
    [InlineData("Rocket", false)]
    [InlineData("Wood", false)]
    [InlineData("Bridge", true)]
    public void OtherHazardsEndTheRunToo(string hazard, bool trigger) {
        Load("main");
        // Police, rocket and wood end the run on a collision, the bridge on a trigger contact.
        Host.Contact(Player, Spawn(hazard, 0, 1), trigger);
        Assert.Equal(0, PlayerController.globalSpeed);
    }

    [Fact]
    public void WoodEndsTheRunEvenUnderTheShield() {
        Pick("PowerUp1");
        Touch(Spawn("Wood", 0, -1));
        Assert.Equal(0, PlayerController.globalSpeed);
    }

    [Fact]
    public void OneCrashSequenceRunsAtATime() {
        Load("main");
        Touch(Spawn("Car", 0, -1));
        Host.Play(0.05f);
        Touch(Spawn("Car", 0.5f, -1));
        Host.Play(0.5f);
        // A second car hit 0.05 s into the first crash starts no second sequence: 0.55 s later
        // exactly four explosions are active.
        Assert.Equal(4, Active("Explosion(Clone)"));
    }

    [Fact]
    public void HighScoreIsKeptOnlyWhenBeaten() {
        PlayerPrefs.SetInt("High Score", 1000);
        Load("main");
        Host.Play(2f);
        // About twenty points from two seconds do not beat 1000, so the saved value stays.
        Touch(Spawn("Car", 0, -1));
        Assert.Equal(1000, PlayerPrefs.GetInt("High Score"));
    }
}
