/*
 * Exercises the shop scene by sending its button messages. Each test checks the PlayerPrefs keys
 * for money, owned cars, the selected car and premium, and which Buy, Take and Used objects are
 * shown. The tests also cover the counting balance text, the rewarded ad and the click sound.
 * Garage seeds the money and then loads the scene, so any prefs a test sets before calling it are
 * what the scene starts with.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class ShopTests : SceneTest {

    static GameObject Shop => Find("Shop");

    static string Balance => Get<Text>("Balance").text;

    static void Garage(int money) {
        PlayerPrefs.SetInt("Money", money);
        Load("shop");
    }

    [Fact]
    public void BuyingACarSpendsItsPriceAndCountsTheBalanceDown() {
        Garage(3000);
        Assert.Equal("3000", Balance);
        Assert.True(Get<Button>("Buy Car 1").interactable);
        Shop.SendMessage("Buy01");
        // Car 1 costs 2000, so the saved money drops from 3000 to 1000 at once. The shown balance
        // only reaches 1000 by counting down over frames: it is partway at 0.5 s and exact by 1.5
        // s.
        Assert.Equal(1000, PlayerPrefs.GetInt("Money"));
        Assert.Equal(1, PlayerPrefs.GetInt("Car 1"));
        Assert.NotNull(Find("Take Car 1"));
        Assert.Null(Find("Buy Car 1"));
        Host.Play(0.5f);
        Assert.InRange(int.Parse(Balance), 1001, 2999);
        Host.Play(1f);
        Assert.Equal("1000", Balance);
    }

    [Fact]
    public void ShortBalanceLeavesTheBuyButtonShownButDisabled() {
        // 1999 is one short of car 1's price of 2000.
        Garage(1999);
        Assert.NotNull(Find("Buy Car 1"));
        Assert.False(Get<Button>("Buy Car 1").interactable);
    }

    [Fact]
    public void SelectedCarIsInUseAndDrivesTheNextRun() {
        Garage(0);
        Assert.NotNull(Find("Used Car 0"));
        Shop.SendMessage("Set05");
        Assert.Equal(5, PlayerPrefs.GetInt("Car Type"));
        Assert.NotNull(Find("Used Car 5"));
        Assert.Null(Find("Used Car 0"));
        Assert.NotNull(Find("Take Car 0"));
        // The chosen car type carries into the main scene, whose player sprite is named after it
        // once a frame has run.
        Shop.SendMessage("BackToMenu");
        Host.Play(1 / 60f);
        Assert.Equal("car 5", Get<SpriteRenderer>("PlayerSprite").sprite.name);
    }

    [Fact]
    public void CarsNineToSeventeenUseTheSlotBelowTheirNumber() {
        Garage(14000);
        // 14000 buys car 9 and leaves exactly 0, which also leaves Buy Car 10 disabled.
        Shop.SendMessage("Buy09");
        Assert.Equal(1, PlayerPrefs.GetInt("Car 9"));
        Assert.Equal(0, PlayerPrefs.GetInt("Money"));
        Assert.NotNull(Find("Take Car 9"));
        Assert.False(Get<Button>("Buy Car 10").interactable);
        Shop.SendMessage("Set09");
        Assert.NotNull(Find("Used Car 9"));
        Assert.Null(Find("Take Car 9"));
    }

    [Fact]
    public void PremiumButtonsOfferBuyThenTakeThenShowInUse() {
        Garage(0);
        // Exactly one of the three premium states should exist at a time, and this lists the ones
        // present in a fixed order.
        string[] States() => new[] { "Premium Used", "Premium Take", "Premium Buy" }.Where(name => Find(name) != null).ToArray();
        Assert.Equal(new[] { "Premium Buy" }, States());
        Shop.SendMessage("BuyPremium8");
        Assert.Equal(1, PlayerPrefs.GetInt("Premium"));
        Assert.Equal(new[] { "Premium Take" }, States());
        Shop.SendMessage("SetGold");
        Assert.Equal(8, PlayerPrefs.GetInt("Car Type"));
        Assert.Equal(new[] { "Premium Used" }, States());
        // AllReset sets money to 155000 and clears the car type, car 8 and premium, which returns
        // the buttons to Buy and puts car 0 back in use.
        Shop.SendMessage("AllReset");
        Assert.Equal(new[] { "Premium Buy" }, States());
        Assert.Equal((155000, 0, 0, 0), (PlayerPrefs.GetInt("Money"), PlayerPrefs.GetInt("Car Type"), PlayerPrefs.GetInt("Car 8"), PlayerPrefs.GetInt("Premium")));
        Assert.NotNull(Find("Used Car 0"));
    }

    [Fact]
    public void StoreLinkOpensTheStorePage() {
        Garage(0);
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=", Output(() => Shop.SendMessage("LinkToPlayMarket")));
    }

    [Fact]
    public void FinishedRewardedAdGivesTwoHundredCoinsAndTheEffect() {
        Garage(50);
        Shop.SendMessage("ShowRewardedAd");
        Assert.Equal(250, PlayerPrefs.GetInt("Money"));
        Assert.NotNull(Find("Reward Effect"));
        Shop.SendMessage("SwitchOff");
        Assert.Null(Find("Reward Effect"));
    }

    [Fact]
    public void SkippedOrMissingRewardedAdGivesNothing() {
        Garage(50);
        // A skipped ad gives no effect. With no ad ready, the money stays at 50 and the Ad Alert
        // shows for about a second.
        Advertisement.result = ShowResult.Skipped;
        Shop.SendMessage("ShowRewardedAd");
        Assert.Null(Find("Reward Effect"));
        Advertisement.ready = false;
        Shop.SendMessage("ShowRewardedAd");
        Assert.Equal(50, PlayerPrefs.GetInt("Money"));
        Assert.NotNull(Find("Ad Alert"));
        Host.Play(1.05f);
        Assert.Null(Find("Ad Alert"));
    }

    [Fact]
    public void ClickSoundPlaysAndIsSilentWithSoundOff() {
        Garage(0);
        var source = Get<AudioSource>("Shop");
        Shop.SendMessage("ClickSound");
        Assert.Equal("click", source.lastOneShot.name);
        Assert.Equal(1f, source.volume);
        // Volume 1 means sound off, and the scene is reloaded so the new AudioSource is checked
        // for a volume of 0.
        PlayerPrefs.SetInt("Volume", 1);
        Load("shop");
        Assert.Equal(0f, Get<AudioSource>("Shop").volume);
    }
}
