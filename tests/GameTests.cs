/*
 * Drives the example's Scene through its public calls (Play, Frame, Press, Send, Get) and checks
 * the game's fields, texts and active objects, with PlayerPrefs, AudioListener.volume and
 * Advertisement.result as the shared state. A restart is a second Play: the Scene constructor
 * clears the object list and the waiting coroutines through Player.NewScene, but it leaves
 * PlayerPrefs as they are, so the new scene loads what the last frame saved. Log output (sounds,
 * opened links) is captured through Console.Error, which lets tests count the sounds played and
 * the links opened. Tests rely on frames with fixed deltaTime, so game time advances only by the
 * sums they choose.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The engine stand-in keeps its state in statics, as Unity's player does: one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job played through the example's scene, as the player's typed lines drive it. A restart is
/// a new scene over the same PlayerPrefs.
/// </summary>
public class GameTests
{
    readonly StringWriter log = new StringWriter();

    /// <summary>
    /// xUnit builds a new instance for each test, so this resets the static state that a previous
    /// test may have changed: saved values, mute and the scripted ad result.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        AudioListener.volume = 1;
        Advertisement.result = ShowResult.Finished;
        Console.SetError(log);
    }

    /// <summary>
    /// Builds the scene, runs Awake, OnApplicationPause(false) and Start, then one short frame so
    /// each Update has written its texts and saved values once before the test looks at them.
    /// </summary>
    static Scene Play()
    {
        var scene = new Scene();
        scene.Start();
        scene.Frame(0.02f);
        return scene;
    }

    /// <summary>
    /// Runs seconds × 10 frames of 0.1 s each, so game time advances by about the given seconds;
    /// for 3.5 that is 35 frames, and a press after each frame gives 35 taps.
    /// </summary>
    static void Run(Scene scene, float seconds, string pressEachFrame = null)
    {
        for (int frame = 0; frame < seconds * 10; frame++)
        {
            scene.Frame(0.1f);
            if (pressEachFrame != null)
            {
                scene.Press(pressEachFrame);
            }
        }
    }

    /// <summary>
    /// Assert.True only checks that the button method exists with no parameters and returns void;
    /// whether the purchase went through is for the caller to check.
    /// </summary>
    static void Buy(Scene scene, int level, float gold)
    {
        scene.Get<Click>().gold = gold;
        Assert.True(scene.Press("ItemManager.PurchasedItemLevel" + level));
    }

    [Fact]
    public void StartSeedsAFreshSaveAndRestoresASavedGame()
    {
        // A fresh save has no PlayerPrefs keys, so the item texts come from the prices the Scene
        // constructor sets: 5000 shows as "$ 5.000 K" and 100000000 as "$ 100.000 M".
        var scene = Play();
        var item = scene.Get<ItemManager>();
        Assert.Equal("$ 5.000 K", item.itemInfo.text);
        Assert.Equal("$ 100.000 M", item.itemInfo6.text);
        Assert.Equal("$ 0", scene.Get<Click>().goldDisplay.text);
        Assert.True(item.level1.activeSelf);

        // 25,000,000 spent on level 5 leaves 0, and 6000 on level 1 leaves 1000; the frame after
        // the 50 gems lets Update save everything before the restart reads it.
        Buy(scene, 5, 25000000);
        Buy(scene, 1, 6000);
        scene.Press("ButtonScript.AddDiamonds");
        scene.Frame(0.02f);

        scene = Play();
        item = scene.Get<ItemManager>();
        Assert.Equal("$ 1.000 K", scene.Get<Click>().goldDisplay.text);
        Assert.Equal(1, item.count);
        // The restored level 1 price is 5.750 K, the price after one purchase, not the
        // constructor's 5000.
        Assert.Equal("$ 5.750 K", item.itemInfo.text);
        Assert.True(item.level3.activeSelf && item.BuildingsNow.activeSelf && item.factory.activeSelf && item.smallHouse.activeSelf);
        Assert.False(item.level1.activeSelf || item.BuildingsPre.activeSelf);
        Assert.Equal("50", scene.Get<Gems>().gemsCountText.text);
    }

    [Fact]
    public void TapsEarnWithAComboThatRisesCapsAndFallsBack()
    {
        var scene = Play();
        var click = scene.Get<Click>();
        scene.Press("Click.Clicked");
        scene.Frame(0.02f);
        Assert.Equal(1, click.gold);
        Assert.Equal("$ 1", click.goldDisplay.text);
        Assert.Contains(Player.scene, o => o.name == "coin(Clone)" && o.activeSelf);

        // 35 taps over 3.5 s are expected to lift the combo to x1.1, so the next tap adds 1.1 gold
        // instead of 1.
        Run(scene, 3.5f, "Click.Clicked");
        Assert.Equal("x1.1", click.multiplierText.text);
        var gold = click.gold;
        scene.Press("Click.Clicked");
        Assert.Equal(gold + 1.1f, click.gold, 3);

        Run(scene, 70, "Click.Clicked");
        // One more frame after the 70 s of taps lets Update settle the multiplier, which the test
        // then expects to be capped at 3 and back to 1 after 6 s without taps.
        scene.Frame(0.02f);
        Assert.Equal(3, click.multiplier);
        Run(scene, 6);
        Assert.Equal(1, click.multiplier);
    }

    [Fact]
    public void BuildingsCostGrowAndMoveTheTownThroughTheEras()
    {
        var scene = Play();
        var item = scene.Get<ItemManager>();
        Buy(scene, 1, 5000);
        Assert.Equal(0, scene.Get<Click>().gold);
        Assert.Equal(5750, item.cost);
        Assert.True(item.smallHousePre.activeSelf);

        // The price is now 5750, so 5000 gold is too little: the count stays 1 and the gold stays
        // untouched.
        Buy(scene, 1, 5000);
        Assert.Equal(1, item.count);
        Assert.Equal(5000, scene.Get<Click>().gold);

        Buy(scene, 3, 250000);
        Assert.True(item.level2.activeSelf && item.minePre.activeSelf);
        Assert.False(item.level1.activeSelf);

        Buy(scene, 5, 25000000);
        Assert.True(item.level3.activeSelf && item.BuildingsNow.activeSelf && item.factory.activeSelf);
        Assert.False(item.level2.activeSelf || item.BuildingsPre.activeSelf);
        // After the level 5 purchase the test expects the level 1 and level 3 counts to be reset
        // to zero.
        Assert.Equal(0, item.count + item.count3);

        Buy(scene, 6, 100000000);
        scene.Frame(0.02f);
        Assert.True(item.level4.activeSelf && item.BuildingsFut.activeSelf && item.labolatoryFut.activeSelf);
        Assert.False(item.level3.activeSelf || item.BuildingsNow.activeSelf || item.clouds.activeSelf);
        Assert.True(item.item6white.activeSelf);
        Assert.False(item.item6red.activeSelf);
    }

    [Fact]
    public void GoldPerSecondSumsTheBuildingsIncomeEachFrame()
    {
        // With the Scene's tick values of 10 and 100, two level 1 and one level 2 building make 2
        // × 10 + 1 × 100 = 120 per second, so a 0.5 s frame adds 60 gold.
        PlayerPrefs.SetInt("count", 2);
        PlayerPrefs.SetInt("count2", 1);
        var scene = Play();
        var gold = scene.Get<Click>().gold;
        scene.Frame(0.5f);
        Assert.Equal("120/sec", scene.Get<GoldPerSecond>().gpsText.text);
        Assert.Equal(gold + 60, scene.Get<Click>().gold, 3);
    }

    [Fact]
    public void TimeAwayEarnsAFifthOfItsIncomeOrAQuarterWithTheGemBoost()
    {
        PlayerPrefs.SetInt("count", 1);
        PlayerPrefs.SetInt("gps", 10);
        // The saved time is a DateTime.ToBinary value written as a string; one day away at 10 per
        // second gives 864000 × 1/5 = 172800 gold.
        PlayerPrefs.SetString("sysString", DateTime.Now.AddDays(-1).ToBinary().ToString());
        var scene = Play();
        var click = scene.Get<Click>();
        Assert.Equal(10 * 86400 / 5, click.gold, 0);
        Assert.Equal("1d 0h 0m 0s", click.offlineTime.text);
        Assert.True(scene.Get<Offline>().Welcome.activeSelf);
        scene.Press("ButtonScript.HideWelcome");
        Assert.False(scene.Get<Offline>().Welcome.activeSelf);

        // 3661 s at 10 per second is 36610; a fifth of it is 7322 without the boost, and a
        // quarter, 9152.5, is expected as 9152 with it.
        foreach (var (boost, earned) in new[] { (0, 7322), (1, 9152) })
        {
            scene.Get<Gems>().BFG4Active = boost;
            scene.Frame(0.02f);
            // The baseline is the gold stored in PlayerPrefs after a frame, not the field.
            var gold = PlayerPrefs.GetFloat("gold");
            scene.Send("OnApplicationPause", true);
            // Moving the saved time between pause and resume makes the resume see exactly 1h 1m 1s
            // away.
            PlayerPrefs.SetString("sysString", DateTime.Now.AddSeconds(-3661).ToBinary().ToString());
            scene.Send("OnApplicationPause", false);
            Assert.Equal(gold + earned, click.gold);
            Assert.Equal("0d 1h 1m 1s", click.offlineTime.text);
            Assert.Equal($"$ {earned / 1000f:f3} K", click.earnedGold.text);
        }

        scene.Frame(0.02f);
        var saved = PlayerPrefs.GetFloat("gold");
        scene.Send("OnApplicationPause", true);
        // A saved time two hours in the future is expected to earn nothing and show zero time
        // away.
        PlayerPrefs.SetString("sysString", DateTime.Now.AddHours(2).ToBinary().ToString());
        scene.Send("OnApplicationPause", false);
        Assert.Equal(saved, click.gold);
        Assert.Equal("0d 0h 0m 0s", click.offlineTime.text);
    }

    [Fact]
    public void ASavedGemBoostResumesUnderFiveHoursAwayUntilItsTimeEnds()
    {
        PlayerPrefs.SetInt("count", 1);
        PlayerPrefs.SetInt("BFGActive", 1);
        PlayerPrefs.SetInt("BFG3Active", 1);
        var scene = Play();
        var gems = scene.Get<Gems>();
        // One level 1 building at 10 per second doubled by the restored boost gives 20/sec, and
        // the restored tap boost makes a tap worth 2.
        Assert.Equal("20/sec", scene.Get<GoldPerSecond>().gpsText.text);
        var gold = scene.Get<Click>().gold;
        scene.Press("Click.Clicked");
        Assert.Equal(gold + 2, scene.Get<Click>().gold);

        // Coroutines wait for game time, so 61 s of frames lets the 60 s WaitForSeconds set by the
        // Scene run out and the boosts end.
        Run(scene, gems.boostTime + 1);
        Assert.Equal("10/sec", scene.Get<GoldPerSecond>().gpsText.text);
        Assert.Equal(1, gems.twixgpc);
        Assert.Equal(0, gems.BFGActive + gems.BFG3Active);

        PlayerPrefs.SetInt("BFGActive", 1);
        // Six hours away is past the five hours in the test's name, so the saved flag is expected
        // not to restart the gold boost.
        PlayerPrefs.SetString("sysString", DateTime.Now.AddHours(-6).ToBinary().ToString());
        scene = Play();
        Assert.Equal(1, scene.Get<Gems>().twix);
    }

    [Fact]
    public void MenusKeepOnePanelOpenAndEachPressClicks()
    {
        var scene = Play();
        var menu = scene.Get<ButtonScript>();
        GameObject[] panels = { menu.buildingShop, menu.clickShop2, menu.menuInfo, menu.addDiamonds, menu.specialUpgrades };
        string[] shows = { "ShowBuildingShop", "ShowClickShop", "ShowMenuInfo", "ShowAddDiamond", "ShowSpecialUpgrades" };
        for (int i = 0; i < panels.Length; i++)
        {
            scene.Press("ButtonScript." + shows[i]);
            Assert.Equal(new[] { panels[i] }, panels.Where(p => p.activeSelf));
        }
        scene.Press("ButtonScript.HideSpecialUpgrades");
        Assert.DoesNotContain(panels, p => p.activeSelf);

        scene.Press("ButtonScript.ShowCreditsWindow");
        scene.Press("ButtonScript.NextCreditsWindow");
        Assert.True(menu.CreditsWindow2.activeSelf && !menu.CreditsWindow.activeSelf);
        scene.Press("ButtonScript.BackCreditsWindow2");
        Assert.True(menu.CreditsWindow.activeSelf && !menu.CreditsWindow2.activeSelf);
        scene.Press("ButtonScript.HideCreditsWindow");
        scene.Press("ButtonScript.HideWelcome");
        Assert.False(menu.CreditsWindow.activeSelf || menu.Welcome.activeSelf);
        // Eleven presses happened since the scene started (five shows, one hide, four credits
        // presses and HideWelcome), and each is expected to log one button sound at full volume.
        Assert.Equal(11, log.ToString().Split("PlayOneShot button at volume 1").Length - 1);
    }

    [Fact]
    public void MuteSilencesTheGameAndSwapsTheButtons()
    {
        var scene = Play();
        var menu = scene.Get<ButtonScript>();
        scene.Press("ButtonScript.MuteMusic");
        Assert.Equal(0, AudioListener.volume);
        Assert.True(menu.unmuteButton.activeSelf && menu.unMuteImage.activeSelf && !menu.muteButton.activeSelf);
        // PlayOneShot logs volumeScale times AudioListener.volume, so after muting, the button's
        // own sound logs volume 0.
        Assert.Contains("PlayOneShot button at volume 0", log.ToString());
        scene.Press("ButtonScript.UnMuteGame");
        Assert.Equal(1, AudioListener.volume);
        Assert.True(menu.muteButton.activeSelf && !menu.unmuteButton.activeSelf && !menu.unMuteImage.activeSelf);
    }

    [Fact]
    public void LinksOpenAndThePageGivesGemsOnceAcrossRestarts()
    {
        var scene = Play();
        scene.Press("ButtonScript.RateGame");
        scene.Press("ButtonScript.Email");
        scene.Press("ButtonScript.Facebook");
        Assert.Contains("OpenURL market://details", log.ToString());
        Assert.Contains("OpenURL mailto:", log.ToString());
        Assert.True(scene.Get<ButtonScript>().FBThanks.activeSelf);
        scene.Press("ButtonScript.HideFacebook");
        scene.Press("ButtonScript.Facebook");
        scene.Frame(0.02f);
        Assert.Equal("100", scene.Get<Gems>().gemsCountText.text);
        Assert.False(scene.Get<ButtonScript>().FBThanks.activeSelf);

        scene = Play();
        scene.Press("ButtonScript.Facebook");
        Assert.Equal(100, scene.Get<Gems>().gemsCount);
        // Facebook was pressed three times across both scenes; each opened its link, but the gems
        // stayed at 100 after the restart.
        Assert.Equal(3, log.ToString().Split("OpenURL https://").Length - 1);
    }

    [Fact]
    public void TheParachuteDrawsEachOfItsFourRewards()
    {
        var scene = Play();
        var menu = scene.Get<ButtonScript>();
        var click = scene.Get<Click>();
        GameObject[] panels = { menu.Reward1, menu.Reward2, menu.Reward3, menu.Reward4 };
        // The reward is drawn at random, so the loop stops once all four panels have been seen or
        // after 500 draws, whichever comes first.
        for (int draw = 0; draw < 500 && panels.Any(p => !p.activeSelf); draw++)
        {
            click.gold = 1000;
            var gems = scene.Get<Gems>().gemsCount;
            scene.Press("ButtonScript.RandomReward");
            Assert.False(menu.ParachuteButton.interactable);
            // From 1000 gold, reward 1 adds 50 gems, reward 2 doubles the gold to 2000, reward 3
            // halves it to 500 and reward 4 changes neither.
            Assert.Equal(new[] { 50, 0, 0, 0 }[menu.reward - 1], scene.Get<Gems>().gemsCount - gems);
            Assert.Equal(new[] { 1000, 2000, 500, 1000 }[menu.reward - 1], click.gold);
            Assert.True(panels[menu.reward - 1].activeSelf);
            scene.Frame(0.02f);
            Assert.True(menu.ParachuteButton.interactable);
        }
        Assert.All(panels, p => Assert.True(p.activeSelf));
        scene.Press("ButtonScript.HideReward3");
        Assert.False(menu.Reward3.activeSelf);
    }

    [Fact]
    public void AddDiamondsShowsFiftyMoreGems()
    {
        var scene = Play();
        scene.Press("ButtonScript.AddDiamonds");
        scene.Frame(0.02f);
        Assert.Equal("50", scene.Get<Gems>().gemsCountText.text);
    }

    [Fact]
    public void OnlyAFinishedAdShowsTheReward()
    {
        var scene = Play();
        foreach (var result in new[] { ShowResult.Skipped, ShowResult.Failed })
        {
            Advertisement.result = result;
            scene.Press("Ads.ShowRewardedAd");
            Assert.False(scene.Get<Ads>().image.activeSelf);
        }
        Advertisement.result = ShowResult.Finished;
        scene.Press("Ads.ShowRewardedAd");
        Assert.True(scene.Get<Ads>().image.activeSelf);
    }

    [Fact]
    public void TheAdButtonCoolsDownAcrossARestart()
    {
        var scene = Play();
        scene.Press("Timer.ButtonClick");
        // The frame lets Update write the countdown text and colour after the press.
        scene.Frame(0.02f);
        var timer = scene.Get<Timer>();
        Assert.False(timer.buttonTimer.interactable);
        Assert.Equal("00m 05s", timer.buttonTextTimer.text);
        // Color's default struct equality compares all four channels, so this needs exactly
        // RGBA(1, 0, 0, 1).
        Assert.Equal(Color.red, timer.buttonTextTimer.color);

        // The cooldown is expected to survive the restart; zeroing msToWait and sleeping 5 ms of
        // real time before the next frame makes the test expect the button ready.
        scene = Play();
        timer = scene.Get<Timer>();
        Assert.False(timer.buttonTimer.interactable);
        timer.msToWait = 0;
        System.Threading.Thread.Sleep(5);
        scene.Frame(0.02f);
        Assert.True(timer.buttonTimer.interactable);
        Assert.Equal("Ad is ready!", timer.buttonTextTimer.text);
        Assert.Equal(Color.green, timer.buttonTextTimer.color);
    }

    [Fact]
    public void NumbersTakeTheLargestSuffixTheyReach()
    {
        var scene = Play();
        scene.Get<Click>().gold = 1234567;
        scene.Frame(0.02f);
        Assert.Equal("$ 1.235 M", scene.Get<Click>().goldDisplay.text);
        var format = scene.Get<CurrencyConventer>();
        Assert.Equal("999", format.GetCurrencyIntoString(999));
        Assert.Equal("1.000 K", format.GetCurrencyIntoString(1000));
        // Passing true appends " /SEC" after the suffix.
        Assert.Equal("1.500 G /SEC", format.GetCurrencyIntoString(1.5e9f, true));
        Assert.Equal("2.000 T", format.GetCurrencyIntoString(2e12f));
        Assert.Equal("1.000 P", format.GetCurrencyIntoString(1e15f));
        Assert.Equal("3.000 E", format.GetCurrencyIntoString(3e18f));
    }

    [Fact]
    public void APresentEraSchoolIsStillThereAfterARestart()
    {
        var scene = Play();
        Buy(scene, 5, 25000000);
        Buy(scene, 4, 5000000);
        scene.Frame(0.02f);
        scene = Play();
        Assert.Equal(1, scene.Get<ItemManager>().schoolUnlocked);
        Assert.True(scene.Get<ItemManager>().school.activeSelf);
    }

    [Fact]
    public void PricesGrowFromTheInspectorBaseAfterARestart()
    {
        var scene = Play();
        Buy(scene, 1, 5000);
        scene.Frame(0.02f);
        scene = Play();
        Buy(scene, 1, 5750);
        // The expected prices grow by 1.15 each purchase: 5000, then 5750, then 5750 × 1.15 =
        // 6612.5, expected as 6612.
        Assert.Equal(6612, scene.Get<ItemManager>().cost);
    }

    [Fact]
    public void TheLabsJumpToTheFutureClearsTheFactories()
    {
        var scene = Play();
        Buy(scene, 5, 25000000);
        Buy(scene, 5, 28750000);
        Assert.Equal(1, scene.Get<ItemManager>().count5);
        Buy(scene, 6, 100000000);
        scene.Frame(0.02f);
        Assert.Equal(0, scene.Get<ItemManager>().count5);
        // Jumping to level 6 is expected to remove the level 5 buildings, which leaves no income
        // at all.
        Assert.Equal(0, scene.Get<GoldPerSecond>().gps);
    }
}
