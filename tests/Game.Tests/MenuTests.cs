// The loading window, the menus and the popups: each job driven by the host's commands on the
// real windows, as a player types them.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Game.BaseModule;
using Game.DataModule;
using JaldeLio.Table;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts the game through TestGame, sends it commands such as click, key, wait and drag,
/// and checks the text screen dump each call returns. In that dump a line is an object path, then
/// two spaces, then a quoted label or attributes such as sprite=, texture=, slider= and [button].
/// </summary>
public class MenuTests : GameTests
{
    /// <summary>The text of the label line at path on the screen.</summary>
    static string Label(string screen, string path)
    {
        // The path is escaped, so its slashes and dots match literally, and it must sit at a line
        // start. The greedy group runs to the line's last quote, so a line Panel/X/Label  "900M"
        // gives 900M. With no matching line the group is empty and the result is the empty string.
        return Regex.Match(screen, "(?m)^" + Regex.Escape(path) + "  \"(.*)\"").Groups[1].Value;
    }

    /// <summary>Runs the commands; gives the game's log the host printed meanwhile.</summary>
    static string Log(params string[] commands)
    {
        // Console.Out is swapped for a StringWriter only while the commands run and is put back in
        // finally, so a failing command can't leave the runner's console captured. The returned
        // text is what was logged, not the screen.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            TestGame.Do(commands);
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    [Fact]
    public void LoadingSetsTheQualityPreloadsAndOpensTheMainMenu()
    {
        // The private resourceMap of the ResourceManager singleton is emptied through reflection,
        // so after Start it holds only what this loading pass put in. The loop below reads it as
        // the set of preloaded keys.
        IDictionary loaded = (IDictionary)typeof(ResourceManager).GetField("resourceMap", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ResourceManager.Instance);
        loaded.Clear();
        // A graphics memory of 40 must give LEVEL_1 and a texture limit of 1, as asserted below.
        // The finally puts 128 back even if Start throws, so later tests don't run with the low
        // value.
        SystemInfo.graphicsMemorySize = 40;
        string printed;
        try
        {
            printed = TestGame.Start();
        }
        finally
        {
            SystemInfo.graphicsMemorySize = 128;
        }
        // The first scene dumped is GateScene, and its first line is the loading bar's slider.
        Assert.StartsWith("== GateScene ==" + Environment.NewLine + "Panel/GateController/LoadingBar  slider=", printed);
        Assert.Equal(GraphicMemSize.LEVEL_1, GameManager.Instance.GraphMemSize);
        Assert.Equal(1, QualitySettings.masterTextureLimit);
        // Every row of the loading config is checked both ways: a row with isPreLoad must be in
        // the map under path/name, and a row without it must not be.
        foreach (DictionaryEntry row in TableManager.GetResourceLoadingConfig())
        {
            ResourceListData resource = new ResourceListData((int)row.Key);
            Assert.Equal(resource.isPreLoad, loaded.Contains(resource.resourceParh + "/" + resource.resourceName));
        }
        // (.|\n) lets the match cross lines, since . alone stops at a newline. The main menu's
        // Start button must appear after the RunningScene header.
        Assert.Matches("== RunningScene ==(.|\n)*Panel/MainController/Start  \\[button\\]", printed);
    }

    [Fact]
    public void MenuButtonsOpenTheirWindowsAndReturnOrEscapeGoesBack()
    {
        // The time server lives for the whole using block. Its first argument is the number of
        // days ahead, as the year-later arithmetic in the sign-in test assumes.
        using (new TestTimeServer(0))
        {
            TestGame.Start();
            // Each entry is window/button. For Char/Return the test clicks
            // Panel/MainController/Char and expects Panel/CharController/ on the screen. It then
            // clicks Panel/CharController/Return and expects the main menu back with the window
            // gone. The sign window closes with Close instead of Return.
            foreach (string button in new[] { "Char/Return", "Store/Return", "Sign/Close", "Setting/Return" })
            {
                string window = "Panel/" + button.Split('/')[0] + "Controller/";
                Assert.Contains(window, TestGame.Do("click Panel/MainController/" + button.Split('/')[0]));
                string back = TestGame.Do("click " + window + button.Split('/')[1]);
                Assert.Contains("Panel/MainController/Start", back);
                Assert.DoesNotContain(window, back);
            }
            // The store opened from the role window goes back to it, on Return as on Escape.
            TestGame.Do("click Panel/MainController/Char", "click Panel/CharController/AddMoney");
            Assert.Contains("Panel/CharController/", TestGame.Do("click Panel/StoreController/Return"));
            string store = TestGame.Do("click Panel/CharController/AddMoney", "key escape");
            Assert.Contains("Panel/CharController/", store);
            Assert.DoesNotContain("Panel/StoreController/", store);
            // Escape also takes the settings window back to the main menu.
            Assert.Contains("Panel/MainController/", TestGame.Do("click Panel/CharController/Return", "click Panel/MainController/Setting", "key escape"));

            // On the main menu itself, Escape asks with popup 10 before quitting, and the quit
            // flag stays false until that popup's Yes is clicked.
            Assert.Contains(TestGame.Popup("SelectTips", 10), TestGame.Do("key escape"));
            Assert.False(Engine.QuitRequested);
            TestGame.Do("click SelectTips/Yes");
            Assert.True(Engine.QuitRequested);
        }
    }

    /// <summary>The countdown of the activity or limited gift on the screen.</summary>
    static TimeSpan Remaining(string screen)
    {
        // Days are optional in the label: 1天2小时3分4秒 gives 1 day 2:03:04, and a label without the
        // day group counts 0 days. An empty or differently shaped label fails the Assert.True
        // rather than being parsed.
        Match time = Regex.Match(Label(screen, "Panel/MainController/RemainTip/RemainTime"), @"^(?:(\d+)天)?(\d+)小时(\d+)分(\d+)秒$");
        Assert.True(time.Success);
        return new TimeSpan(time.Groups[1].Success ? int.Parse(time.Groups[1].Value) : 0, int.Parse(time.Groups[2].Value), int.Parse(time.Groups[3].Value), int.Parse(time.Groups[4].Value));
    }

    [Fact]
    public void MainMenuGiftsFollowTheTimeServerOrShowItDown()
    {
        using (TestTimeServer server = new TestTimeServer(3))
        {
            TestGame.Start();
            string menu = TestGame.Do();
            Assert.Contains("Panel/MainController/DutyGift  sprite=duty_gift [button]", menu);
            // Only one of the activity gift or the limited gift is required, whichever the start
            // chose.
            Assert.Matches("Panel/MainController/(ActivityGift  sprite=activity_gift|LimitGift  sprite=limit_gift) \\[button\\]", menu);
            Assert.DoesNotContain("NetworkTips", menu);
            // Two seconds of waiting must take one to two seconds off the countdown. For example,
            // 1:00:10 followed by either 1:00:09 or 1:00:08 passes.
            Assert.InRange(Remaining(menu) - Remaining(TestGame.Do("wait 2")), TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(2));

            // The duty gift is the one of the server's weekday.
            Tab_GiftConfig duty = TableManager.GetGiftConfig().Values.Cast<Tab_GiftConfig>().Single(gift =>
                gift.DisType == (int)GiftType.DUTY_GIFT && gift.DutyTime == (int)GameManager.Instance.serverTime.DayOfWeek);
            string window = TestGame.Do("click Panel/MainController/DutyGift");
            Assert.Contains("Panel/GiftController/Title  sprite=meirilibao", window);
            Assert.Contains("Panel/GiftController/CharIcon  texture=" + duty.ClothPic, window);

            // With the server stopped, a fresh start can't get the time. Both network tips show,
            // both gift buttons are disabled, and no countdown is drawn.
            server.Stop();
            string down = TestGame.Start();
            Assert.Contains("Panel/MainController/LeftNetworkTips  sprite=network_tips", down);
            Assert.Contains("Panel/MainController/RightNetworkTips  sprite=network_tips", down);
            Assert.Contains("Panel/MainController/ActivityGift  sprite=activity_gift [button disabled]", down);
            Assert.Contains("Panel/MainController/DutyGift  sprite=duty_gift [button disabled]", down);
            Assert.DoesNotContain("RemainTime", down);
        }
    }

    /// <summary>Starts the game of the player in folder on that day and opens the sign-in window.</summary>
    static string SignIn(string folder, int day)
    {
        // The server is up only while the game starts and the sign window opens, and is disposed
        // afterwards. Callers reuse one folder, so claims persist between calls.
        using (new TestTimeServer(day))
        {
            TestGame.Start(folder);
            return TestGame.Do("click Panel/MainController/Sign");
        }
    }

    [Fact]
    public void SignInPaysTodaysSlotOnceAndTheStreakGrowsDailyAndBreaksAfterAMissedDay()
    {
        // A new data folder gives a player with no claims, kept across the SignIn restarts below.
        string folder = TestGame.NewDataFolder();
        string sign = "Panel/SignController/Sign";
        string window = SignIn(folder, 0);
        for (int day = 1; day <= 5; day++)
        {
            // Slots 1 to 5 show their day number and the reward of the sign table row with the
            // same id.
            Assert.Contains(TestGame.Line(sign + day + "/Day", day.ToString()), window);
            Assert.Contains(TestGame.Line(sign + day + "/CoinNumber", TableManager.GetSignConfigByID(day).Reward.ToString()), window);
        }
        Assert.Contains(sign + "1/State  sprite=weilingqu", window);
        // The same slot clicked twice must pay only once, and the coin label ends at 100.
        window = TestGame.Do("click " + sign + "1", "click " + sign + "1");
        Assert.Contains(sign + "1/State  sprite=yilingqu", window);
        Assert.Contains(TestGame.Line("Panel/SignController/PlayerCoin", "100"), window);

        SignIn(folder, 1);
        // On the next day slot 2 is claimable, both slots then show claimed, and the money rises
        // from 100 to 300.
        window = TestGame.Do("click " + sign + "2");
        Assert.Contains(sign + "1/State  sprite=yilingqu", window);
        Assert.Contains(sign + "2/State  sprite=yilingqu", window);
        Assert.Equal(300, PlayerMyself.GetMe().Money);

        // Day 3 comes after a missed day: the streak starts again at the first slot.
        window = SignIn(folder, 3);
        Assert.Contains(sign + "1/State  sprite=weilingqu", window);
        // After the reset, slot 2 has no state line at all.
        Assert.DoesNotContain(sign + "2/State", window);
        TestGame.Do("click " + sign + "1");
        // Slot 1 pays again after the reset, so 300 becomes 400, and the streak count is back to
        // 1.
        Assert.Equal(400, PlayerMyself.GetMe().Money);
        Assert.Equal(1, PlayerMyself.GetMe().signDays);

        // A fifth day in a row: the window opened again that day shows all five slots claimed.
        PlayerMyself.GetMe().signDays = 4;
        SignIn(folder, 4);
        TestGame.Do("click " + sign + "5");
        Assert.Contains(sign + "5/State  sprite=yilingqu", SignIn(folder, 4));
        // The same day of the year a year later is a new day after a break.
        DateTime day4 = DateTime.UtcNow.AddDays(4).Date;
        // The target date is built from next year's first day plus DayOfYear - 1, so the day of
        // the year matches exactly; AddYears(1) may not give that across a leap year. If day4 is
        // day 60 of its year, the gap is 365 or 366 days, making yearLater 369 or 370.
        int yearLater = 4 + (new DateTime(day4.Year + 1, 1, 1).AddDays(day4.DayOfYear - 1) - day4).Days;
        Assert.Contains(sign + "1/State  sprite=weilingqu", SignIn(folder, yearLater));
        TestGame.Do("click " + sign + "1");
        // The claim a year later restarts the streak at 1.
        Assert.Equal(1, PlayerMyself.GetMe().signDays);
    }

    [Fact]
    public void RoleWindowFillsSelectsBuysTurnsAndListsTheRecords()
    {
        TestGame.Start();
        // These records are set before the window opens. The rank tab at the end shows the first
        // two with an M suffix.
        PlayerMyself.GetMe().RecordArray = new[] { 900, 40, 0, 0, 0, 0 };
        string role = "Panel/CharController/RoleContent/", equip = "Panel/CharController/EquipContent/";
        string window = TestGame.Do("click Panel/MainController/Char");
        // The role grid's last cell index is one less than the number of role rows.
        Assert.Contains(role + "GridRole/" + (TableManager.GetRoleConfig().Count - 1) + "/RoleIcon  texture=Role", window);
        Assert.Contains(TestGame.Line(role + "RoleName", "Recruit"), window);
        // Role2 has two cloths and hides the third toggle; Role1 shows it again.
        Assert.DoesNotContain(role + "Cloth3", TestGame.Do("click " + role + "GridRole/0"));
        Assert.Contains(role + "Cloth3", TestGame.Do("click " + role + "GridRole/1"));

        // A cloth for real money goes to billing, which answers unpaid.
        string log = Log("click " + role + "Cloth3", "click " + role + "Selection");
        Assert.Contains("MakePurchase goods:8004 type:CLOTH", log);
        Assert.Contains("not paid", log);
        Assert.False(PlayerMyself.GetMe().IsClothOwner(1, 2));

        // A cloth dearer than the coins: popup 1, whose Yes opens the coin tab.
        window = TestGame.Do("click " + role + "Cloth2", "click " + role + "Selection");
        // Cloth2's price of 3000 shows on the Selection button. The player can't afford it, so
        // popup 1 appears instead of a purchase.
        Assert.Contains(TestGame.Line(role + "Selection/Label", "3000"), window);
        Assert.Contains(TestGame.Popup("SelectTips", 1), window);
        Assert.Contains("Panel/StoreController/CoinTab  [x]", TestGame.Do("click SelectTips/Yes"));

        // The money was 0 before this, as the 500 left after the 2000 equipment shows: 2500 - 2000
        // = 500.
        PlayerMyself.GetMe().EarnMoney(2500);
        window = TestGame.Do("click Panel/StoreController/Return", "click Panel/CharController/EquipTab", "click " + equip + "GridEquip/3");
        Assert.Contains(TestGame.Line(equip + "EquipName", "Steel Blade"), window);
        Assert.Contains(TestGame.Line(equip + "Description", "A titan kill pays 20 coins."), window);
        Assert.Contains("StarList/Star0", window);
        Assert.DoesNotContain("StarList/Star1", window);
        Assert.Contains(TestGame.Line(equip + "Selection/Label", "2000"), window);
        window = TestGame.Do("click " + equip + "Selection");
        Assert.Equal(500, PlayerMyself.GetMe().Money);
        // Grid cell 3 holds equipment id 2, which becomes the current equipment once bought.
        Assert.Equal(2, PlayerMyself.GetMe().currentEquipID);
        Assert.Contains(equip + "GridEquip/3/Payed", window);
        Assert.Contains(TestGame.Line(equip + "Selection/Label", "已 选"), window);

        Transform preview = GameObject.FindGameObjectWithTag("UIRoot").transform.Find("Panel/CharController/Role");
        // A drag of 100 turns the preview by -50 degrees about y. Mathf.Repeat wraps the expected
        // value into 0 to 360, as localEulerAngles reports it, so a start of 30 expects 340. The
        // comparison is to two decimals.
        float turn = preview.localEulerAngles.y;
        TestGame.Do("drag RoleDrag 100");
        Assert.Equal(Mathf.Repeat(turn - 50, 360), preview.localEulerAngles.y, 2);

        window = TestGame.Do("click Panel/CharController/RankTab");
        Assert.Contains(TestGame.Line("Panel/CharController/RankContent/Rank1/Label", "900M"), window);
        Assert.Contains(TestGame.Line("Panel/CharController/RankContent/Rank2/Label", "40M"), window);
    }

    [Fact]
    public void StoreUpgradesToMaxSellsCoinsThroughBillingAndTheWheelPaysByItsResult()
    {
        TestGame.Start();
        PlayerMyself.GetMe().EarnMoney(20000);
        string item = "Panel/StoreController/UpdateContent/0/";
        string window = TestGame.Do("click Panel/MainController/Store");
        // Upgrade item 0 starts empty at a cost of 500, and each buy adds 0.20 to its bar, so five
        // buys fill it. The money went from 20000 to 19500, so the player had no coins before
        // EarnMoney.
        Assert.Contains(item + "Progress Bar  slider=0.00", window);
        Assert.Contains(TestGame.Line(item + "Buy/cost", "500"), window);
        window = TestGame.Do("click " + item + "Buy");
        Assert.Contains(item + "Progress Bar  slider=0.20", window);
        Assert.Contains(TestGame.Line(item + "Buy/cost", "1000"), window);
        Assert.Equal(19500, PlayerMyself.GetMe().Money);
        // Five more clicks make six buys against five 0.20 steps, so the bar is full and the cost
        // reads MAX. In all 20000 - 4500 = 15500 is spent.
        window = TestGame.Do(Enumerable.Repeat("click " + item + "Buy", 5).ToArray());
        Assert.Contains(item + "Progress Bar  slider=1.00", window);
        Assert.Contains(TestGame.Line(item + "Buy/cost", "MAX"), window);
        Assert.Equal(4500, PlayerMyself.GetMe().Money);

        // Coin pack 8001 goes to billing, which answers not paid, so the money stays at 4500.
        string log = Log("click Panel/StoreController/CoinTab", "click Panel/StoreController/CoinContent/PayTable/8001");
        Assert.Contains("MakePurchase goods:8001 type:COIN", log);
        Assert.Contains("not paid", log);
        Assert.Equal(4500, PlayerMyself.GetMe().Money);

        string bet = "Panel/StoreController/LotteryContent/BetNum";
        Assert.Contains(TestGame.Line(bet, "1000"), TestGame.Do("click Panel/StoreController/LotteryTab"));
        // The bet moves in steps of 100 and stops at 1000 going down. Two BetMore give 1200, three
        // BetLess give 1000 rather than 900, and one more BetMore gives 1100.
        Assert.Contains(TestGame.Line(bet, "1200"), TestGame.Do("click BetMore", "click BetMore"));
        Assert.Contains(TestGame.Line(bet, "1000"), TestGame.Do("click BetLess", "click BetLess", "click BetLess"));
        Assert.Contains(TestGame.Line(bet, "1100"), TestGame.Do("click BetMore"));
        TestGame.Do("click Spin");
        // Spin charges the bet at once: 4500 - 1100 = 3400.
        Assert.Equal(3400, PlayerMyself.GetMe().Money);
        // A "spin again" result spins once more for the same bet; the last result pays.
        string info = null;
        // The loop waits up to ten times ten seconds while no result is shown or the result is
        // word 302, the spin-again text.
        for (int spin = 0; spin < 10 && (info == null || info == LanguageManager.GetWords(302) + "!"); spin++)
        {
            info = Label(TestGame.Do("wait 10"), "Panel/StoreController/LotteryContent/Info");
        }
        // The final text maps to the payout on a bet of 1100. Word 300 pays nothing, 303 pays 2200
        // and 304 pays 3300. Any other text is word 305 followed by the amount and '!', and that
        // amount is parsed.
        int paid = info == LanguageManager.GetWords(300) + "!" ? 0 : info == LanguageManager.GetWords(303) + "!" ? 2200
            : info == LanguageManager.GetWords(304) + "!" ? 3300 : int.Parse(info.Substring(LanguageManager.GetWords(305).Length).TrimEnd('!'));
        Assert.Equal(3400 + paid, PlayerMyself.GetMe().Money);

        // With every draw on double (GambleConfig row 1001), the bet charged is what pays double,
        // whatever the bet becomes meanwhile, and a spin cut off by leaving the store pays when the
        // store shows again.
        Hashtable gamble = TableManager.GetGambleConfig();
        // Row 1000 becomes 0 and row 1001 becomes 10000. Each old row is removed before the new
        // one is put in under the same key.
        foreach (string[] row in new[] { new[] { "1000", "0" }, new[] { "1001", "10000" } })
        {
            gamble.Remove(int.Parse(row[0]));
            new Tab_GambleConfig().SerializableTable(new ArrayList { row[1] }, row[0], gamble);
        }
        int money = PlayerMyself.GetMe().Money;
        // The spin at a bet of 1100 charges 1100. BetMore then raises the bet, and the store is
        // left and reopened mid-spin. The double still pays 2200 on the charged bet, a net gain of
        // 1100.
        TestGame.Do("click Spin", "click BetMore", "click Panel/StoreController/Return", "wait 10", "click Panel/MainController/Store", "wait 10");
        Assert.Equal(money + 1100, PlayerMyself.GetMe().Money);
    }

    [Fact]
    public void GiftWindowShowsTheGiftAndBuysThroughBillingAfterNamingWhatIsOwned()
    {
        // The time server runs only during Start, which picks the gift stored in LastGiftID.
        using (new TestTimeServer(0))
        {
            TestGame.Start();
        }
        Tab_GiftConfig gift = TableManager.GetGiftConfigByID(PlayerMyself.GetMe().LastGiftID);
        Tab_EquipConfig equip = TableManager.GetEquipConfigByID(gift.EquipID);
        // Which button to click depends on the gift's type, activity or limited.
        string window = TestGame.Do("click Panel/MainController/" + (gift.DisType == (int)GiftType.ACTIVITY_GIFT ? "ActivityGift" : "LimitGift"));
        // The name is the role's word and the cloth's word joined by '-'.
        Assert.Contains(TestGame.Line("Panel/GiftController/CharName", LanguageManager.GetWords(TableManager.GetRoleConfigByID(gift.CharID).NameId)
            + "-" + LanguageManager.GetWords(TableManager.GetClothesConfigByID(gift.ClothID).NameId)), window);
        Assert.Contains("Panel/GiftController/CharIcon  texture=" + gift.ClothPic, window);
        Assert.Contains("Panel/GiftController/EquipIcon  texture=" + equip.Icon2d, window);
        Assert.Contains(TestGame.Line("Panel/GiftController/EquipName", LanguageManager.GetWords(equip.NameId)), window);
        Assert.Contains(TestGame.Line("Panel/GiftController/CoinName", gift.CoinNum.ToString()), window);
        // The wealth tip is wrapped in [ee0000] ... [-] colour markup, and Contains allows other
        // text around it.
        Assert.Contains("[ee0000]" + gift.WealthTip + "[-]", Label(window, "Panel/GiftController/WealthTip"));

        // Owning the gift's equipment first makes Buy ask with popup 2, naming that equipment in
        // red, before any order is made.
        PlayerMyself.GetMe().BuyEquip(gift.EquipID);
        window = TestGame.Do("click Panel/GiftController/Buy");
        Assert.Contains(TestGame.Popup("SelectTips", 2, "：[ee0000]" + LanguageManager.GetWords(equip.NameId) + "[-]", ""), window);
        string log = Log("click SelectTips/Yes");
        // Only after Yes does billing get goods 8009 with the gift id as data. Billing answers not
        // paid, so the money stays 0.
        Assert.Contains("MakePurchase goods:8009 type:GIFT data:" + PlayerMyself.GetMe().LastGiftID, log);
        Assert.Contains("not paid", log);
        Assert.Equal(0, PlayerMyself.GetMe().Money);

        // Gifts without equipment or without a cloth (id -1) show what they hold and sell.
        Hashtable gifts = TableManager.GetGiftConfig();
        // Gift rows 90 and 91 are added from tab-separated fields. They differ only in the second
        // field, which is -1 in row 91.
        new Tab_GiftConfig().SerializableTable(new ArrayList("1\t2\tCloth2\t-1\t500\t-1\t1\t1\t4\t10".Split('\t')), "90", gifts);
        new Tab_GiftConfig().SerializableTable(new ArrayList("1\t-1\tCloth2\t-1\t500\t-1\t1\t1\t4\t10".Split('\t')), "91", gifts);
        MainLogic logic = GameObject.Find("MainLogic").GetComponent<MainLogic>();
        // Owning this cloth makes Buy on gift 90 ask with popup 2, naming cloth 2. Gift 90 shows
        // its 500 coins and no equipment name.
        PlayerMyself.GetMe().BuyCloth(1, 1);
        TestGame.Do("click Panel/GiftController/Return");
        // OpenGiftWindow is called directly, and the wait lets the window draw.
        logic.OpenGiftWindow(90);
        window = TestGame.Do("wait 1");
        Assert.Contains(TestGame.Line("Panel/GiftController/CoinName", "500"), window);
        Assert.DoesNotContain("EquipName", window);
        Assert.Contains(TestGame.Popup("SelectTips", 2, "：[ee0000]" + LanguageManager.GetWords(TableManager.GetClothesConfigByID(2).NameId) + "[-]", ""),
            TestGame.Do("click Panel/GiftController/Buy"));
        Assert.Contains("type:GIFT data:90", Log("click SelectTips/Yes"));
        logic.OpenGiftWindow(91);
        // Gift 91 names only the role, with no cloth part, and its Buy goes straight to billing
        // with no popup.
        Assert.Contains(TestGame.Line("Panel/GiftController/CharName", LanguageManager.GetWords(TableManager.GetRoleConfigByID(1).NameId)), TestGame.Do("wait 1"));
        Assert.Contains("type:GIFT data:91", Log("click Panel/GiftController/Buy"));
    }

    [Fact]
    public void PaidOrdersGrantTheGiftTheCoinPackAndTheClothAsTheirTablesSay()
    {
        using (new TestTimeServer(0))
        {
            TestGame.Start();
        }
        // From here billing answers paid, so the gift bought below is granted.
        InAppBilling.Billing.TestAnswerPaid(true);
        Tab_GiftConfig gift = TableManager.GetGiftConfigByID(PlayerMyself.GetMe().LastGiftID);
        TestGame.Do("click Panel/MainController/" + (gift.DisType == (int)GiftType.ACTIVITY_GIFT ? "ActivityGift" : "LimitGift"), "click Panel/GiftController/Buy");
        Assert.Equal(gift.CharID, PlayerMyself.GetMe().currentRoleID);
        // The current cloth index, looked up in the role's cloth list, must give the gift's cloth
        // id.
        Assert.Equal(gift.ClothID, TableManager.GetRoleConfigByID(gift.CharID).GetClothbyIndex(PlayerMyself.GetMe().currentClothID));
        Assert.True(PlayerMyself.GetMe().IsClothOwner(gift.CharID, PlayerMyself.GetMe().currentClothID));
        Assert.True(PlayerMyself.GetMe().IsEquipOwner(gift.EquipID));
        Assert.Equal(gift.EquipID, PlayerMyself.GetMe().currentEquipID);
        // Money equals CoinNum exactly, so the player had no coins before the gift.
        Assert.Equal(gift.CoinNum, PlayerMyself.GetMe().Money);

        TestGame.Start();
        InAppBilling.Billing.TestAnswerPaid(true);
        Tab_PayConfig pack = TableManager.GetPayConfigByID(1);
        TestGame.Do("click Panel/MainController/Store", "click Panel/StoreController/CoinTab", "click Panel/StoreController/CoinContent/PayTable/" + pack.GoodId);
        // After a fresh start with paid billing, the money equals the pack's coins exactly.
        Assert.Equal(pack.CoinNum, PlayerMyself.GetMe().Money);
        Tab_ClothesConfig cloth = TableManager.GetClothesConfigByID(3);
        TestGame.Do("click Panel/StoreController/Return", "click Panel/MainController/Char", "click Panel/CharController/RoleContent/Cloth3", "click Panel/CharController/RoleContent/Selection");
        // Cloth3 of role 1, whose price comes from clothes row 3, becomes owned and current at
        // index 2.
        Assert.True(PlayerMyself.GetMe().IsClothOwner(1, 2));
        Assert.Equal(2, PlayerMyself.GetMe().currentClothID);
        // The PayInfoKey pref holds the total real money spent: the pack's CostMoney plus the
        // cloth's Dollor.
        Assert.Equal(pack.CostMoney + cloth.Dollor, PlayerPrefs.GetInt(running.Utils.PayInfoKey, 0));
    }

    [Fact]
    public void SettingsTogglesShowAndChangeTheSoundStateAndAreSaved()
    {
        // Both starts use one data folder, so the sound choices saved in the first are read back
        // by the second.
        string folder = TestGame.NewDataFolder();
        TestGame.Start(folder);
        string window = TestGame.Do("click Panel/MainController/Setting");
        // Ticked toggles show as [x], and a fresh folder starts with music and sound on.
        Assert.Contains("Panel/SettingController/MusicOn  [x]", window);
        Assert.Contains("Panel/SettingController/SoundOn  [x]", window);
        TestGame.Do("click Panel/SettingController/MusicOff", "click Panel/SettingController/SoundOff");
        Assert.False(SoundManager.bMusic);
        Assert.False(SoundManager.bSound);

        TestGame.Start(folder);
        Assert.False(SoundManager.bMusic);
        window = TestGame.Do("click Panel/MainController/Setting");
        Assert.Contains("Panel/SettingController/MusicOff  [x]", window);
        Assert.Contains("Panel/SettingController/SoundOff  [x]", window);
        // Music turns back on by itself, and sound stays off.
        TestGame.Do("click Panel/SettingController/MusicOn");
        Assert.True(SoundManager.bMusic);
        Assert.False(SoundManager.bSound);
    }

    [Fact]
    public void PopupsShowTheirTablesTextsAndTheirButtonsRunTheirHandlersAndClose()
    {
        // With the second argument true, the sign request keeps waiting popup 8 up. After 20
        // seconds popup 9 replaces it, and its Yes closes it.
        using (new TestTimeServer(0, true))
        {
            TestGame.Start();
            Assert.Contains(TestGame.Popup("WaitingTips", 8), TestGame.Do("click Panel/MainController/Sign"));
            string screen = TestGame.Do("wait 20");
            Assert.Contains(TestGame.Popup("ComfirmTips", 9), screen);
            Assert.DoesNotContain("WaitingTips", screen);
            Assert.DoesNotContain("ComfirmTips", TestGame.Do("click ComfirmTips/Yes"));
        }
        // With no server the time fails at once: popup 7, whose No closes the window.
        string menu;
        using (TestTimeServer server = new TestTimeServer(0))
        {
            server.Stop();
            TestGame.Start();
            Assert.Contains(TestGame.Popup("CancelTips", 7), TestGame.Do("click Panel/MainController/Sign"));
            menu = TestGame.Do("click CancelTips/No");
        }
        Assert.DoesNotContain("CancelTips", menu);
        Assert.DoesNotContain("Panel/SignController/", menu);
        Assert.Contains("Panel/MainController/Start", menu);

        // A Yes or No handler that opens another popup leaves that one shown.
        TipsManager.ShowMessageTipsByID(10, () => TipsManager.ShowMessageTipsByID(9));
        Assert.Contains(TestGame.Popup("ComfirmTips", 9), TestGame.Do("click SelectTips/Yes"));
        TipsManager.ShowMessageTipsByID(7, null, () => TipsManager.ShowMessageTipsByID(9));
        Assert.Contains(TestGame.Popup("ComfirmTips", 9), TestGame.Do("click CancelTips/No"));
    }
}
