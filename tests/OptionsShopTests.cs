/*
 * Covers the options window, the shop with its purchase handling, and the leaderboard. Settings
 * are changed by clicks and read back from sprites, texts and Global fields. Purchases are raised
 * as Google billing success events through Buy, and the no-ads state is kept in three PlayerPrefs
 * floats that CheckAds compares with today's date.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Options, shop and purchases, leaderboard.</summary>
public class OptionsShopTests : GameTest
{
    static string Sprite(string name) { return Go(name).GetComponent<Image>().sprite.name; }

    [Fact]
    public void OptionsShowChangeApplyAndClose()
    {
        Global.LANGUAGE = 1;
        Load("menu");
        Run("click btnOptions");
        Assert.Null(Go("MainMenu"));
        Assert.Equal("Настройки", Text("settings_txt0"));
        Assert.Equal("Применить", Text("settings_txt8"));
        Assert.Equal("wndopt/options_cross", Sprite("btnAds"));

        // Indicator sprites are one step above the button index: grafbtn_2 shows ind3 and, after
        // Apply, GRAF1 3. Difficulty and help change at once, while GRAF1 and SFX are checked only
        // after Apply.
        Run("click grafbtn_2", "click diffbtn_1", "click btnSound", "click btnHelp");
        Assert.Equal("wndopt/options_ind3", Sprite("graf_ind"));
        Assert.Equal("wndopt/options_ind2", Sprite("diff_ind"));
        Assert.Equal(1, Global.diff);
        Assert.Equal("wndopt/options_cross", Sprite("btnSound"));
        Assert.Equal("wndopt/options_check", Sprite("btnHelp"));
        Assert.Equal(1, Global.NeedHelp);
        Run("click btnApply");
        Assert.Equal(3, Global.GRAF1);
        Assert.Equal(1, Global.SFX);
        Assert.True(Go("MainMenu").activeSelf);

        // The language button switches Russian 1 to English 2, and the texts change before Close.
        Run("click btnOptions", "click btnLng");
        Assert.Equal("Settings", Text("settings_txt0"));
        Assert.Equal("wndopt/options_eng", Sprite("btnLng"));
        Run("click btnClose");
        Assert.Equal(2, Global.LANGUAGE);
        Assert.Null(Go("wndOptions"));
    }

    [Fact]
    public void AdsMarkFollowsTheStoredNoAdsDate()
    {
        Load("menu");
        var op = Find<options>();
        // CheckAds is true while the stored no-ads date is in the past; today or a later month
        // gives false, and a year back gives true again.
        Assert.True(op.CheckAds());
        Assert.Equal(2016, PlayerPrefs.GetFloat("noads_year"));
        PlayerPrefs.SetFloat("noads_year", DateTime.Now.Year);
        PlayerPrefs.SetFloat("noads_month", DateTime.Now.Month);
        PlayerPrefs.SetFloat("noads_day", DateTime.Now.Day);
        Assert.False(op.CheckAds());
        PlayerPrefs.SetFloat("noads_month", DateTime.Now.Month + 1);
        Assert.False(op.CheckAds());
        PlayerPrefs.SetFloat("noads_year", DateTime.Now.Year - 1);
        Assert.True(op.CheckAds());

        Run("click btnOptions", "click btnAds");
        Assert.True(Go("wndShop").activeSelf);
    }

    [Fact]
    public void ANewGraphicsLevelInsideTheLevelRebuildsIt()
    {
        Level(graf: 1);
        Assert.Equal(1, Find<GameSpace4>().s);
        // grafbtn_3 maps to GRAF1 4, and the level is rebuilt in place with s growing from 1 to
        // 15.
        Run("click btnPause", "click btnOptions", "click grafbtn_3", "click btnApply");
        Assert.Equal(4, Global.GRAF1);
        Assert.Equal(15, Find<GameSpace4>().s);
        Assert.True(Go("PauseMenu").activeSelf);
    }

    [Fact]
    public void ShopShowsItsTextsAndABuyButtonGrantsNothingUnpaid()
    {
        Global.LANGUAGE = 2;
        // An owned second gun disables its buy button and shows its mark. Clicking other buy
        // buttons grants nothing without a success event.
        Global.SECOND_GUN = 1;
        Load("menu");
        Run("click btnShop");
        Assert.Equal("Shop", Text("shop_txt0"));
        Assert.Equal("Infinite bait - $1", Text("shop_txt6"));
        Assert.False(Go("shop_buy_1").GetComponent<Button>().interactable);
        Assert.True(Go("shop_mark1").GetComponent<Image>().enabled);
        Run("click shop_buy_3", "click shop_buy_5");
        Assert.Equal(0, Global.OPEN_LEVELS);
        Assert.Equal(0, Global.ENDLESS_AMO);
        Run("click btnShopClose");
        Assert.Null(Go("wndShop"));
        Assert.True(Go("MainMenu").activeSelf);
    }

    static void Buy(string product)
    {
        // Raises the billing success event directly, so the game's purchase handler runs as it
        // would after a real payment.
        GoogleIABManager.RaisePurchaseSucceeded(new GooglePurchase { productId = product });
    }

    [Fact]
    public void APurchaseSuccessGrantsTheItemAndNamesIt()
    {
        Global.LANGUAGE = 2;
        Load("menu");
        Buy("prod1");
        Assert.Equal(1, Global.SECOND_GUN);
        Assert.Equal("Thank you for your purchase!", Text("ttl_wnd0"));
        Assert.Equal("You bought: Additional rifle - $1", Text("wnd0_txt2"));
        Buy("prod3");
        // prod3 unlocks every level by setting AllowLevel to 7 along with the OPEN_LEVELS flag.
        Assert.Equal(7, Global.AllowLevel);
        Assert.Equal(1, Global.OPEN_LEVELS);
        Assert.Equal("You bought: Unlock all levels - $1", Text("wnd0_txt2"));
        Buy("prod5");
        Assert.Equal(1, Global.ENDLESS_AMO);
        Assert.Equal("You bought: Infinite ammo - $1", Text("wnd0_txt2"));
        Buy("prod6");
        Assert.Equal(1, Global.ENDLESS_BAIT);
        Assert.Equal("You bought: Infinite bait - $1", Text("wnd0_txt2"));
    }

    [Fact]
    public void NoAdsPurchasesMoveTheStoredDate()
    {
        Global.LANGUAGE = 2;
        Load("menu");
        DateTime now = DateTime.Now;
        Buy("prod4");
        Assert.Equal(now.Year + 1, PlayerPrefs.GetFloat("noads_year"));
        Assert.Equal("You bought: Disable ads for 1 year  " + (now.Year + 1) + "-" + now.Month + "-" + now.Day, Text("wnd0_txt2"));
        Buy("prod2");
        // prod2 adds three months on top of the year from prod4; the expected date starts from the
        // first of the month when today is past the 28th, so on the 30th it is built from day 1.
        DateTime date = (now.Day > 28 ? new DateTime(now.Year, now.Month, 1) : now).AddYears(1).AddMonths(3);
        Assert.Equal(date.Year, PlayerPrefs.GetFloat("noads_year"));
        Assert.Equal(date.Month, PlayerPrefs.GetFloat("noads_month"));
        Assert.Equal("You bought: Disable ads for 3 months  " + date.Year + "-" + date.Month + "-" + date.Day, Text("wnd0_txt2"));
        Assert.False(Find<options>().CheckAds());
    }

    [Fact]
    public void RatingAsksToSignInAndAFailedSubmissionIsLogged()
    {
        var output = new StringWriter();
        TextWriter console = Console.Out;
        // Console output is captured to read the log, and the finally block restores the real
        // writer even when a step throws.
        Console.SetOut(output);
        try
        {
            Load("menu");
            Run("click btnRating", "click btnSend");
            Find<btn_main>().enabled = false;
            Run("click btnSend");
        }
        finally { Console.SetOut(console); }
        string log = output.ToString();
        Assert.Contains("please sign in", log);
        Assert.Contains("submitScoreFailedEvent. leaderboardId: winter_survival_rating, error: not signed in", log);
        // Across both Send clicks, exactly one failed submission is logged.
        Assert.Single(log.Split('\n'), l => l.Contains("submitScoreFailedEvent"));
    }
}
