/*
 * Exercises the menus through the harness's click, swipe, key and wait commands, then checks
 * prefs, statics, shown texts and tagged objects. Covered are the start screens, the level table's
 * stars, locks and pack pages, the robot and skills shops, purchases that OpenIAB must approve,
 * the daily gift, sound, rating, push notifications and interstitial ads. Tests that press menu
 * buttons right after Start set Harness.GiftTaken first.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void StartShowsTwoMenuEscapeGoesBackAndQuits()
    {
        Harness.Start(("MaxStar", 12), ("money", 34));
        // The start screen's texts show MaxStar and then money.
        Assert.Contains("texts: \"12\" \"34\"", Harness.Do("show"));
        Assert.Contains("menu_status=TwoMenu", Harness.Do("click start"));
        Assert.True(Harness.Find("TwoMenu").activeSelf);
        // The first Escape goes back from TwoMenu to OneMenu without quitting, and the second one,
        // on OneMenu, requests a quit.
        Assert.Contains("menu_status=OneMenu", Harness.Do("key Escape"));
        Assert.False(Engine.quitRequested);
        Harness.Do("key Escape");
        Assert.True(Engine.quitRequested);
    }

    /// <summary>
    /// Returns the sprite of a level button's Stars child, which is null for a level with no stars
    /// yet.
    /// </summary>
    static Sprite Stars(string button) { return Harness.Find(button).transform.FindChild("Stars").GetComponent<SpriteRenderer>().sprite; }

    [Fact]
    public void LevelTableShowsStarsLocksAndStartsThePickedLevel()
    {
        Harness.Start(("1", 3), ("2", 1), ("LvlCompleted", 2));
        Harness.Do("click start", "click Adventure");
        // A level saved with 3 stars shows star2 and one with 1 star shows star0. The next
        // playable level, 3, has no stars sprite and no lock, while 4 is locked.
        Assert.Equal("star2", Stars("1").name);
        Assert.Equal("star0", Stars("2").name);
        Assert.Null(Stars("3"));
        Assert.False(Harness.Find("3").transform.FindChild("Lock").gameObject.activeSelf);
        Assert.True(Harness.Find("4").transform.FindChild("Lock").gameObject.activeSelf);
        // Clicking a locked level stays on the table and leaves NummerLvl at 0.
        Assert.Contains("menu_status=LvlTable", Harness.Do("click 4"));
        Assert.Equal(0, Menu.NummerLvl);
        Harness.Do("click 3");
        Assert.Equal(3, Menu.NummerLvl);
        Assert.Equal(3, BallTriggersOne.Lvl);
        Assert.StartsWith("[restartLvl] menu_status=LvlTable", Harness.Do("wait 1.1"));
    }

    [Theory]
    [InlineData(27, 0, 28, "UnlockLvl")]
    [InlineData(28, 1, 56, "ButtonLvl")]
    public void NextPackOpensOnlyWithPackTimes28Stars(int maxStar, int lvlPacks, int nexPack, string pageTag)
    {
        Harness.Start(("MaxStar", maxStar));
        Harness.Do("click start", "click Adventure", "click ArrowRight", "wait 0.6");
        Assert.Equal(lvlPacks, PlayerPrefs.GetInt("LvlPacks"));
        Assert.Equal(nexPack, PlayerPrefs.GetInt("NexPack"));
        Assert.Equal(1, Menu.Packs);
        Assert.NotNull(GameObject.FindWithTag(pageTag));
    }

    [Fact]
    public void UnlockPageTurnsToTheNextEvenWithStarsPastItsThreshold()
    {
        Harness.Start(("MaxStar", 27));
        Harness.Do("click start", "click Adventure", "swipe left", "wait 0.6");
        // MaxStar is raised to 56 only after the first turn. The second swipe must still reach
        // page 2 with a single unlock page and LvlPacks still 0.
        PlayerPrefs.SetInt("MaxStar", 56);
        Harness.Do("swipe left", "wait 0.6");
        Assert.Equal(2, Menu.Packs);
        Assert.Single(Engine.All, g => g.tag == "UnlockLvl");
        Assert.Equal(0, PlayerPrefs.GetInt("LvlPacks"));
    }

    [Theory]
    [InlineData("10", 20)]
    [InlineData("5", 15)]
    public void LevelButtonNumberComesFromPackAndName(string button, int level)
    {
        Harness.Start(("LvlPacks", 1), ("LvlCompleted", 20));
        Harness.Do("click start", "click Adventure", "click " + button);
        Assert.Equal(level, Menu.NummerLvl);
    }

    [Fact]
    public void RobotShopSelectsOwnedAndBuysRobotFourWithCoins()
    {
        Harness.GiftTaken = true;
        Harness.Start(("money", 299), ("robot_1", 1));
        Harness.Do("click Shope", "swipe left", "wait 2");
        Assert.Equal("1", Menu.numberActiveRobot);
        // Buying a robot already owned only selects it, which sets RobotStyle to 1.
        Harness.Do("click ButtonBuyRobot");
        Assert.Equal(1, PlayerPrefs.GetInt("RobotStyle"));
        Harness.Do("swipe right", "wait 0.6", "swipe right", "wait 0.6");
        Assert.Contains("\"Price: 300 coins\"", Harness.Do("show"));
        // Robot 4 costs 300, so 299 coins buy nothing. At exactly 300 the purchase succeeds,
        // leaves 0 coins and selects robot 4.
        Harness.Do("click ButtonBuyRobot");
        Assert.Equal(0, PlayerPrefs.GetInt("robot_4"));
        PlayerPrefs.SetInt("money", 300);
        Harness.Do("click ButtonBuyRobot");
        Assert.Equal(1, PlayerPrefs.GetInt("robot_4"));
        Assert.Equal(0, PlayerPrefs.GetInt("money"));
        Assert.Equal(4, PlayerPrefs.GetInt("RobotStyle"));
        Assert.Contains("menu_status=OneMenu", Harness.Do("key Escape"));
    }

    [Fact]
    public void RobotCarouselKeepsItsSpacingAndOneSetOfRobots()
    {
        Harness.GiftTaken = true;
        Harness.Start();
        Harness.Do("click Shope", "swipe left", "wait 2", "swipe left", "wait 2");
        var carousel = Harness.Find("ShopeGoRobots").transform;
        var xs = carousel.Cast<Transform>().Select(t => t.localPosition.x).OrderBy(x => x).ToArray();
        // After two swipes, neighbouring robots must still sit 3.25 apart to three decimals.
        // Clicking Robots again must leave five children, not a second set.
        Assert.All(xs.Skip(1).Zip(xs, (right, left) => right - left), gap => Assert.Equal(3.25f, gap, 3));
        Harness.Do("click Robots");
        Assert.Equal(5, carousel.childCount);
    }

    [Fact]
    public void SkillsShopBuysAndUpgradesWithCoins()
    {
        Harness.GiftTaken = true;
        Harness.Start(("money", 260));
        // Starting with 260 coins, the first Shield costs 50 and the second 200, leaving 10 with
        // count and level both 2. The next price, 500, is more than 10, so that buy shows "Not
        // enough money!" and takes nothing.
        Assert.Contains("\"Shield / Price: 50\"", Harness.Do("click Shope", "click Skills"));
        Harness.Do("click ButtonBuyBonus");
        Assert.True(Harness.Find("ConfirmTable").activeSelf);
        Harness.Do("click ConfirmButtonYES", "click ButtonBuyBonus", "click ConfirmButtonYES", "wait 0.6");
        Assert.Equal(10, PlayerPrefs.GetInt("money"));
        Assert.Equal(2, PlayerPrefs.GetInt("Shield"));
        Assert.Equal(2, PlayerPrefs.GetInt("Shield_level"));
        Assert.Null(Harness.Find("ConfirmTable"));
        Assert.Contains("\"Shield / Price: 500\"", Harness.Do("show"));
        Assert.Contains("\"Shield / Not enough money!\"", Harness.Do("click ButtonBuyBonus", "click ConfirmButtonYES", "wait 0.6"));
        Assert.Equal(10, PlayerPrefs.GetInt("money"));
        // Answering NO must close the confirm table as YES does.
        Harness.Do("click ButtonBuyBonus", "click ConfirmButtonNO", "wait 0.6");
        Assert.Null(Harness.Find("ConfirmTable"));
    }

    [Fact]
    public void SkillsShopFirstScoreX2LevelStoresTheFewestSeconds()
    {
        Harness.GiftTaken = true;
        Harness.Start(("money", 50));
        Harness.Do("click Shope", "click Skills", "swipe right", "wait 0.6", "swipe right", "wait 0.6");
        // After two swipes right, ScoreX2 costs 50 at level 0. Buying it spends all 50 coins,
        // stores 9, and then shows the next price of 200.
        Assert.Contains("\"Score x2 / Price: 200\"", Harness.Do("click ButtonBuyBonus", "click ConfirmButtonYES", "wait 0.6"));
        Assert.Equal(9, PlayerPrefs.GetInt("ScoreX2"));
        Assert.Equal(0, PlayerPrefs.GetInt("money"));
    }

    [Theory]
    [InlineData("Shield", 5, "Max level!", 0)]
    [InlineData("Slow", 0, "Price: 50", 1)]
    public void SkillsShopLabelsAndMaxLevel(string skill, int level, string label, int swipes)
    {
        Harness.GiftTaken = true;
        Harness.Start(("money", 5000), (skill, level), (skill + "_level", level));
        Harness.Do("click Shope", "click Skills");
        for (int i = 0; i < swipes; i++) Harness.Do("swipe left", "wait 0.6");
        Assert.Contains(label, Harness.Do("show"));
        Harness.Do("click ButtonBuyBonus");
        Assert.Equal(level < 5, Harness.Find("ConfirmTable") != null);
    }

    [Fact]
    public void UnpaidPurchasesGrantNothing()
    {
        Harness.GiftTaken = true;
        Harness.Start(("money", 7));
        // With no approval, Coin50 and AD grant neither coins nor ad removal, and the failure is
        // logged. Approving coin_50 makes the next click add 1000 coins.
        Harness.Do("click Shope", "click Coins", "click Coin50", "click AD");
        Assert.Equal(7, PlayerPrefs.GetInt("money"));
        Assert.Equal(0, PlayerPrefs.GetInt("remove_ads"));
        Assert.Contains("Purchase failed: payment not made for coin_50", Harness.Log.ToString());
        OnePF.OpenIAB.ApproveNextPurchase("coin_50");
        Harness.Do("click Coin50");
        Assert.Equal(1007, PlayerPrefs.GetInt("money"));
    }

    [Fact]
    public void PaidStarsFromTheLevelTableUnlockTheNextPack()
    {
        Harness.Start(("MaxStar", 25));
        Harness.Do("click start", "click Adventure", "click ArrowRight", "wait 0.6");
        // Buying 5 stars from the level table lifts 25 to 30, which is past 28. That unlocks pack
        // 1, sets NexPack to 56 and swaps the unlock page for the level buttons after 1.1 seconds.
        OnePF.OpenIAB.ApproveNextPurchase("star_5");
        Harness.Do("click Buy5", "wait 1.1");
        Assert.Equal(30, PlayerPrefs.GetInt("MaxStar"));
        Assert.Equal(1, PlayerPrefs.GetInt("LvlPacks"));
        Assert.Equal(56, PlayerPrefs.GetInt("NexPack"));
        Assert.Null(GameObject.FindWithTag("UnlockLvl"));
        Assert.NotNull(GameObject.FindWithTag("ButtonLvl"));
    }

    [Theory]
    [InlineData(0, 10, 20)]
    [InlineData(3, 40, 50)]
    public void DailyGiftDrawsFromTodaysRangeAndAddsItOnTake(int shownToday, int min, int maxExclusive)
    {
        // The pref keyed by today's day of year counts the gift's showings today. A count of 0
        // draws 10 to 19 coins and 3 draws 40 to 49.
        string today = System.DateTime.Now.DayOfYear.ToString();
        Harness.Start(("money", 5), (today, shownToday));
        Harness.Do("wait 2.1");
        Assert.True(Harness.Find("GiftTable").activeSelf);
        // While the gift table is up, start must leave the menu on OneMenu. After TakeBonus, start
        // opens TwoMenu.
        Assert.Contains("menu_status=OneMenu", Harness.Do("click start"));
        Harness.Do("wait 2.5");
        int amount = int.Parse(Harness.Find("GiftCoins").GetComponent<UnityEngine.UI.Text>().text);
        Assert.InRange(amount, min, maxExclusive - 1);
        Assert.Equal(shownToday + 1, PlayerPrefs.GetInt(today));
        Harness.Do("click TakeBonus", "wait 1.1");
        Assert.Equal(5 + amount, PlayerPrefs.GetInt("money"));
        Assert.Contains("menu_status=TwoMenu", Harness.Do("click start"));
    }

    [Fact]
    public void VolumeSwitchSavesAndMutesMusic()
    {
        Harness.Start();
        var music = SoundController.fonsound_temp.GetComponent<AudioSource>();
        SoundController.Play(AuType.coin);
        Assert.Equal("coin", SoundController.audioSource.lastPlayed.name);
        // The first volume click saves isSound as 1 and mutes the music, so 1 means muted. The
        // second click saves 0 and sets the volume back to 1.
        Harness.Do("click volume");
        Assert.Equal(1, PlayerPrefs.GetInt("isSound"));
        Assert.Equal(0, music.volume);
        Harness.Do("click volume");
        Assert.Equal(0, PlayerPrefs.GetInt("isSound"));
        Assert.Equal(1, music.volume);
    }

    [Fact]
    public void RatingReportsTheBestScore()
    {
        Harness.Start(("score", 42));
        Harness.Do("click Rating");
        // The best score from the score pref is submitted once to the leaderboard and logged.
        Assert.Equal(new long[] { 42 }, GooglePlayGames.PlayGamesPlatform.Instance.store.boards["YOUR_LEADERBOARD_ID"]);
        Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID: 42", Harness.Log.ToString());
    }

    [Fact]
    public void PushNotificationWithMoneyAddsCoins()
    {
        Harness.Start(("money", 3));
        // A notification carrying money as the string "25" adds 25 coins. Notifications without
        // money, or with null data, leave the coins unchanged.
        OneSignal.Receive("gift", new Dictionary<string, object> { { "money", "25" } }, true);
        Assert.Equal(28, PlayerPrefs.GetInt("money"));
        OneSignal.Receive("news", new Dictionary<string, object> { { "text", "hello" } }, true);
        OneSignal.Receive("news", null, false);
        Assert.Equal(28, PlayerPrefs.GetInt("money"));
    }

    [Theory]
    [InlineData(0, 1)]
    [InlineData(1, 0)]
    public void MenuShowsAnInterstitialUnlessAdsRemoved(int removeAds, int shown)
    {
        Harness.Start(("remove_ads", removeAds));
        // One interstitial is shown at menu start unless remove_ads is 1.
        Assert.Equal(shown, Harness.Find("AdmobVNTISInterstitialObject").GetComponent<AdmobVNTIS_Interstitial>().shown);
    }
}
