/*
 * Drives the game scene through the SceneTest helpers the way a player or another part of the game
 * would. Start sets the saved stage, coins and diamonds. Click and Send fire buttons and messages,
 * and Frames lets tweens and timers run. The asserts then read windows, singletons and saved
 * prefs. Each test calls its own Start, so the state it checks comes only from its arguments and
 * from any PlayerPrefs written before Start. Pop-ups are checked by where they settle, each at its
 * own z depth, and by the labels and sprites inside them. Store requests are expected to fail
 * unless StoreBilling.PayNextForTest was called first.
 */
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each thing the game does, started as the player or the rest of the game starts it.
/// </summary>
public class JobTests : SceneTest
{
    /// <summary>
    /// Tint the shop tests expect on the item button that was just clicked.
    /// </summary>
    static readonly Color Gold = new Color(1.0f, 0.8f, 0.0f, 1.0f);
    /// <summary>
    /// Tint a previously clicked item button returns to once another item is clicked.
    /// </summary>
    static readonly Color White = new Color(1.0f, 1.0f, 1.0f, 1.0f);

    [Fact]
    public void SceneStart_SlotsTakeTheirLockStateFromTheSavedStage()
    {
        // At saved stage 3, only slot 1 has its item sprite, and slots 2 to 4 show the lock.
        Start(stage: 3);

        Assert.Equal("BoosterItem1", Slot(1, "background").spriteName);
        Assert.Equal(new[] { "BoosterLock", "BoosterLock", "BoosterLock" }, new[] { 2, 3, 4 }.Select(i => Slot(i, "background").spriteName));
        // Show returns the scene as one string, so each button is checked only by its name
        // appearing in it.
        string shown = Host.Show();
        foreach (string button in new[] { "SettingsButton", "DailyBonusButton", "FirstPurchaseButton", "ChristmasButton", "CoinsButton", "DiamondsButton", "MessagesButton", "InviteButton", "ColumButton3", "Booster4" })
        {
            Assert.Contains(button, shown);
        }
        // No warning may be open at start, so later tests can read Warning without stale text.
        Assert.DoesNotContain("WarningWindow", shown);
    }

    [Fact]
    public void WarningAndMessage_ShowTheTextInFront_AndANewOneReplacesTheOld()
    {
        Start();

        // A warning carries only its text and settles at z -85 with the warning window type.
        Send("ShowWarning", "first");
        Assert.Equal(new Vector3(0, 0, -85), Pos(Window("WarningWindow")));
        Assert.Equal("first", Warning);
        Assert.Equal(MessageWindow.MESSAGE_WINDOW_WARNING, MessageWindow.GetInstance().Type);

        // The third argument, "7", becomes the window Type. The new message window takes the
        // warning's place at the same depth instead of stacking on it.
        Send("ShowMessage", "title", "second", "7");
        Assert.Null(Window("WarningWindow"));
        Assert.Equal("second", Text(Window("MessageDialog"), "Message-Label"));
        Assert.Equal(new Vector3(0, 0, -85), Pos(Window("MessageDialog")));
        Assert.Equal(7, MessageWindow.GetInstance().Type);
        Assert.True(MessageWindow.GetInstance().IsMessageWindowOn());

        // Hide clears the on flag that ShowMessage set.
        Send("Hide");
        Assert.False(MessageWindow.GetInstance().IsMessageWindowOn());
    }

    [Fact]
    public void BoosterPanel_AnUnlockedSlotOpensItsBuyWindow()
    {
        // Stage 4 is the first stage where slot 2 is unlocked.
        Start(stage: 4);

        Click("Booster2");
        // The buy window tweens in, so its position is read only after the frames have run.
        Frames(30);
        Assert.Equal(new Vector3(0, 0, -72), Pos(Window("BuyBoosterWindow")));
        // Slot 2 is priced in coins at 600.
        Assert.Equal("600", Text(Window("BuyBoosterWindow"), "price-Label"));
    }

    [Fact]
    public void BuyBooster_ChargesAndEnablesTheSlot()
    {
        // The wallet is sized to afford all three purchases in order: 30 diamonds less 8 for slot
        // 1 leaves 22, 700 coins less 600 for slot 2 leaves 100, and 22 less 12 for slot 3 leaves
        // 10.
        Start(stage: 4, corns: 700, diamonds: 30);

        Click("Booster1");
        Frames(30);
        GameObject w = Window("BuyBoosterWindow");
        Assert.Equal("当前关卡额外增加5步", Text(w, "desc-Label"));
        Assert.Equal("BoosterItem1", Part<UISprite>(w, "boosterIcon").spriteName);
        Assert.Equal("8", Text(w, "price-Label"));
        // Slot 1 is priced in diamonds, which the cash icon shows next to the 8.
        Assert.Equal("PopWindowCash", Part<UISprite>(w, "priceIcon").spriteName);
        Click("BuyBoosterBuyButton");
        Assert.Null(Window("BuyBoosterWindow"));
        Assert.Equal(22, UserManager.GetInstance().Diamonds);
        // The tick sprite becomes fully opaque once the slot is bought.
        Assert.Equal(1f, Slot(1, "duihao").alpha);

        Click("Booster2");
        Frames(30);
        // Buying slot 2 adds 3 to Boost1Num in the bottom banner as well as ticking the slot.
        Assert.Equal("+3", Text(Window("BuyBoosterWindow"), "amount-Label"));
        Click("BuyBoosterBuyButton");
        Assert.Equal(100, UserManager.GetInstance().Corns);
        Assert.Equal(3, GameBottomBannerView.GetInstance().Boost1Num);
        Assert.Equal(1f, Slot(2, "duihao").alpha);

        // The same window can be opened by message with the slot number as a string, without the
        // slot being clicked.
        Send("ShowBuyBoosterWindow", "3");
        Frames(30);
        Assert.Equal("12", Text(Window("BuyBoosterWindow"), "price-Label"));
        Click("BuyBoosterBuyButton");
        Assert.Equal(10, UserManager.GetInstance().Diamonds);
        Assert.True(JMBoosterPanel.GetInstance().IsBoostEnable(3));

        // Closing without buying removes the window with no charge.
        Send("ShowBuyBoosterWindow", "1");
        Click("BuyBoosterCloseButton");
        Assert.Null(Window("BuyBoosterWindow"));
    }

    [Fact]
    public void BossSelector_FreeTierUsesALifeAndEntersTheGameView()
    {
        Start(stage: 57, corns: 1000);
        // The boss starts half-weakened here so the free tier can be seen resetting it to full
        // life.
        StageManager.GetInstance().BossLifePercent = 0.5f;

        Send("ShowBossSelectorWindow");
        Frames(30);
        Assert.Equal(new Vector3(0, 0, -55), Pos(Window("BossSelectorWindow")));
        // At stage 57 the paid tiers cost 550 and 1000 coins. RuleTests checks that these prices
        // stop at their caps on later stages.
        Assert.Equal("550", Text(Host.Find("BossPlayButton2"), "BossPrice2"));
        Assert.Equal("1000", Text(Host.Find("BossPlayButton3"), "BossPrice3"));

        // The free tier costs no coins (1000 stays 1000) but uses one of the five lives, leaving
        // 4. It switches to the game view and puts up the goal banner.
        Click("BossPlayButton1");
        Assert.Null(Window("BossSelectorWindow"));
        Assert.Equal(1.0f, StageManager.GetInstance().BossLifePercent);
        Assert.Equal(4, LifeManager.GetInstance().Lives);
        Assert.Equal(1000, UserManager.GetInstance().Corns);
        Assert.Equal(UIManager.VIEW_GAME, UIManager.GetInstance().CurrentView);
        Assert.NotNull(Window("StageTargetBanner"));
    }

    [Fact]
    public void StageStart_GoalBannerSlidesInThenClosesItselfAndStartsTheBoard()
    {
        Start(stage: 57);

        // EnterStage builds the stage, whose board is 9 columns wide.
        EnterStage();
        Assert.Equal(9, StageData.GetInstance()._data.GetLength(1));
        Send("CloseStageTargetBanner");
        Frames(30);
        GameObject banner = Window("StageTargetBanner");
        Assert.Equal(new Vector3(0, 0, -60), Pos(banner));
        // Stage 57 is a gather stage, so the banner names gathering and its 50 moves, and only the
        // gather target is built.
        Assert.Equal("Gather required blocks\nYou have 50 moves", Text(banner, "Label"));
        Assert.NotNull(Host.Find("GatherTarget"));
        Assert.Null(Host.Find("BossTarget"));

        // The banner is still up and the board not started 130 frames after the close request.
        // Both have changed by 180 frames, so the board starts only once the banner has gone.
        Frames(100);
        Assert.Equal(new Vector3(0, 0, -60), Pos(Window("StageTargetBanner")));
        Assert.False(GameEngine.GetInstance().ViewStarted);
        Frames(50);
        Assert.Null(Window("StageTargetBanner"));
        Assert.True(GameEngine.GetInstance().ViewStarted);
    }

    [Fact]
    public void LevelGeneration_FooterHoldsModeMovesGoalsAndTheBugGoalCount()
    {
        // Generation is repeated ten times so the footer rules hold on many boards, not just one.
        for (int i = 0; i < 10; i++)
        {
            LevelDataAutoGen.GetInstance().GetStageDataAutoGen(121);

            int[,] data = StageData.GetInstance()._data;
            // The last three rows of _data are a footer and not board cells, so row is the first
            // footer row and also the board height.
            int row = data.GetLength(0) - 3;
            Assert.InRange(row, LevelDataAutoGen.ROW_NUM, LevelDataAutoGen.MAX_ROW_NUM);
            Assert.Equal(LevelDataAutoGen.COLUM_NUM, data.GetLength(1));
            Assert.Equal(3, StageManager.GetInstance().StageMode);
            Assert.Equal(50, StageManager.GetInstance().StageMoves);
            // The first goal item id sits in the third footer row.
            Assert.Equal(18, data[row + 2, 1]);
            // The fifth cell of the first footer row must equal the number of mud cells whose
            // value is 18 to 21.
            int mud = StageData.GetInstance()._dataMud.Cast<int>().Count(v => v >= 18 && v <= 21);
            Assert.Equal(mud, data[row, 4]);
        }
    }

    [Fact]
    public void StageTutorial_FirstEntryTrainsThenTheNextEntryShowsTheGoal()
    {
        // Stage 1 has never been trained, so entering it shows the tutorial instead of the goal
        // banner.
        Start(stage: 1);

        EnterStage();
        GameObject training = Window("TrainingWindow");
        Assert.Equal("基本玩法是：点击两个或者两个以上同色方块就可以消除！", Text(training, "message"));
        Assert.Equal(new Vector3(-40, -30, -66), Pos(training));
        // Every cube is covered except the two the tutorial points at, (2,3) and (3,5).
        bool[,] covered = GameEngine.GetInstance().CoveredCubes;
        Assert.False(covered[2, 3]);
        Assert.False(covered[3, 5]);
        Assert.True(covered[0, 0]);
        Assert.Equal(new[] { 3, 3, 3, 3 }, GameHint.GetInstance().Cells);
        // The trained record for stage 1 is saved as soon as the tutorial opens, so a later entry
        // skips it.
        Assert.Equal(1, Prefs("StageTrainedRecordPrefix1"));
        Assert.Null(Window("StageTargetBanner"));

        // The first close lifts the covering and shows the follow-up message. The second close
        // ends the tutorial.
        Send("CloseTrainingBanner");
        Assert.Null(GameEngine.GetInstance().CoveredCubes);
        Assert.Equal("干得好，收集需要的目标来完成这个关卡！", Text(Window("TrainingWindowEx"), "message"));
        Send("CloseTrainingBanner");
        Assert.False(MessageWindow.GetInstance().IsShowTrainingBanner());

        // A second entry to the same stage goes straight to the goal banner.
        EnterStage();
        Assert.NotNull(Window("StageTargetBanner"));
    }

    [Fact]
    public void DiamondShop_AnItemClickTintsItAndAsksTheStore()
    {
        Start();

        Click("DiamondsButton");
        Frames(30);
        Assert.Equal(new Vector3(0, 0, -70), Pos(Window("PurchaseDiamondsWindow")));

        // The clicked item turns gold and a store request for diamonds_60 is logged, with
        // Purchasing set until the next frame.
        Click("DiamondItemButton2");
        Assert.Equal(Gold, Host.Find("DiamondItemButton2").GetComponent<UISprite>().color);
        Assert.Contains("Store: purchase request diamonds_60", Output);
        Assert.True(IAPConnection.GetInstance().Purchasing);
        Frames(1);
        Assert.False(IAPConnection.GetInstance().Purchasing);
        // No payment was queued, so the request fails with the failure warning and no diamonds are
        // added.
        Assert.Equal(MessageWindow.MESSAGE_PURCHASE_FAILED, Warning);
        Assert.Equal(0, UserManager.GetInstance().Diamonds);

        // With a payment queued, item 3 is bought. The previous item's gold is reset to white, 180
        // diamonds are added, and the purchase count rises to 1.
        StoreBilling.PayNextForTest();
        Click("DiamondItemButton3");
        Assert.Equal(White, Host.Find("DiamondItemButton2").GetComponent<UISprite>().color);
        Frames(1);
        Assert.Equal(180, UserManager.GetInstance().Diamonds);
        Assert.Equal(1, GameEngine.GetInstance().PurchaseTotalTimes);
        Assert.Equal(MessageWindow.MESSAGE_PURCHASE_SUCCEED, Warning);

        Click("DiamondCloseButton");
        Assert.Null(Window("PurchaseDiamondsWindow"));
    }

    [Fact]
    public void CoinShop_ExchangesDiamondsForCoins()
    {
        // Coin item 1 trades 10 of the 20 diamonds for 1000 coins.
        Start(diamonds: 20);

        Click("CoinsButton");
        Frames(30);
        Assert.Equal(new Vector3(0, 0, -66), Pos(Window("PurchaseCoinsWindow")));

        Click("CoinItemButton1");
        Assert.Equal(10, UserManager.GetInstance().Diamonds);
        Assert.Equal(1000, UserManager.GetInstance().Corns);
        Assert.Equal(MessageWindow.MESSAGE_BUY_COINS_SUCCEED, Warning);
        Assert.Equal(Gold, Host.Find("CoinItemButton1").GetComponent<UISprite>().color);

        Click("CoinCloseButton");
        Assert.Null(Window("PurchaseCoinsWindow"));
    }

    [Fact]
    public void Lives_IncreaseMaxLivesRaisesTheCapAndRefills()
    {
        Start(diamonds: 100);
        // One life is used first so the refill to the new cap can be seen.
        LifeManager.GetInstance().UseLife();

        Send("PurchaseLife");
        Frames(30);
        Assert.Equal(new Vector3(0, 0, -70), Pos(Window("LifePurchaseWindow")));

        // The button spends all 100 diamonds, raising both the cap and the current lives to 10.
        Click("IncreaseMaxLivesButton");
        Assert.Equal(0, UserManager.GetInstance().Diamonds);
        Assert.Equal(10, LifeManager.GetInstance().MaxLives);
        Assert.Equal(10, LifeManager.GetInstance().Lives);
        Assert.Equal(MessageWindow.MESSAGE_LIFE_EXPANDED, Warning);

        // A second press with no diamonds left sends the player to the diamond shop and leaves the
        // cap at 10.
        Click("IncreaseMaxLivesButton");
        Assert.Null(Window("LifePurchaseWindow"));
        Assert.NotNull(Window("PurchaseDiamondsWindow"));
        Assert.Equal(10, LifeManager.GetInstance().MaxLives);
    }

    [Fact]
    public void LimitOffer_BuyingItGrantsThePackageAndEndsTheOffer()
    {
        Start();

        Send("ShowLimitOfferWindow");
        Frames(30);
        Assert.Equal(new Vector3(0, 0, -60), Pos(Window("LimitOfferWindow")));
        // The first attempt has no queued payment, so it fails and the offer stays open for
        // another try.
        Click("LimitOfferBuyButton");
        Assert.Contains("Store: purchase request limit_time_package", Output);
        Frames(1);
        Assert.Equal(MessageWindow.MESSAGE_PURCHASE_FAILED, Warning);
        Assert.True(LimitTimeProductManager.GetInstance().IsOfferEnable());

        StoreBilling.PayNextForTest();
        Click("LimitOfferBuyButton");
        Frames(1);
        // A paid offer grants 100 diamonds, 2000 coins and 5 of booster 1. It then switches the
        // offer off, so reopening it after closing shows nothing.
        Assert.Equal(MessageWindow.MESSAGE_PURCHASE_LIMIT_OFFER_SUCCEED, Warning);
        Assert.False(LimitTimeProductManager.GetInstance().IsOfferEnable());
        Assert.Equal(100, UserManager.GetInstance().Diamonds);
        Assert.Equal(2000, UserManager.GetInstance().Corns);
        Assert.Equal(5, GameBottomBannerView.GetInstance().Boost1Num);
        Assert.Equal(1, GameEngine.GetInstance().PurchaseTotalTimes);

        Send("CloseLimitOfferWindow");
        Send("ShowLimitOfferWindow");
        Assert.Null(Window("LimitOfferWindow"));
    }

    [Fact]
    public void Offers_OpenCloseAndBuy_AndTheColumnSwapsAfterTheFirstPurchase()
    {
        Start();
        // Before any purchase the menu shows column button 3 and not 4.
        Assert.NotNull(Host.Find("ColumButton3"));
        Assert.Null(Host.Find("ColumButton4"));

        Click("FirstPurchaseButton");
        Frames(30);
        Assert.Equal(new Vector3(0, 0, -56), Pos(Window("FirstPurchaseWindow")));
        Click("FirstPurchaseCloseButton");
        Assert.Null(Window("FirstPurchaseWindow"));

        Click("ChristmasButton");
        Frames(30);
        Assert.Equal(new Vector3(0, 0, -56), Pos(Window("ChristmasPurchaseWindow")));
        // Buying from the Christmas window opens the diamond shop in its place.
        Click("ChristmasBuyButton");
        Assert.Null(Window("ChristmasPurchaseWindow"));
        Assert.NotNull(Window("PurchaseDiamondsWindow"));

        // The splash amount argument "50" is shown as "+50".
        Send("ShowChristmasPurchaseSplashWindow", "50");
        Frames(30);
        Assert.Equal("+50", Text(Window("ChristmasPurchaseSplashWindow"), "AmtLabel"));
        Click("ChristmasSplashCloseButton");
        Assert.Null(Window("ChristmasPurchaseSplashWindow"));
        Send("ShowFirstPurchaseSplashWindow");
        Frames(30);
        Assert.Equal(new Vector3(0, 0, -73), Pos(Window("FirstPurchaseSplashWindow")));
        Click("FirstPurchaseSplashCloseButton");
        Assert.Null(Window("FirstPurchaseSplashWindow"));

        // One frame after the purchase count becomes nonzero, column button 3 is replaced by
        // column button 4.
        GameEngine.GetInstance().PurchaseTotalTimes = 1;
        Frames(1);
        Assert.Null(Host.Find("ColumButton3"));
        Assert.NotNull(Host.Find("ColumButton4"));
    }

    [Fact]
    public void DailyBonus_ShowsEachDayAndClaimsTheClaimableOne()
    {
        // Nine days claimed with the last claim yesterday, set before Start, make day 10 the
        // claimable item.
        PlayerPrefs.SetInt(DailyBonusManager.KEY_CLAIMED_DAYS, 9);
        PlayerPrefs.SetInt(DailyBonusManager.KEY_LAST_CLAIM_DATE, DailyBonusManager.Today - 1);
        Start();

        Click("DailyBonusButton");
        Frames(30);
        GameObject w = Window("DailyBonusWindow");
        Assert.Equal(new Vector3(0, 0, -62), Pos(w));
        UIPanel panel = Part<UIPanel>(w, "bonusPanel");
        // With nine days claimed, the panel is moved up 275 and its clip range moved by the
        // opposite amount; RuleTests expects 0 on a fresh start.
        Assert.Equal(275f, panel.transform.localPosition.y);
        Assert.Equal(-275f, panel.clipRange.y);
        Assert.Equal(1f, Part<UISprite>(Host.Find("Item9"), "claimed").alpha);
        Assert.True(Host.Find("Item10").transform.Find("buttonBg").gameObject.activeSelf);
        Assert.Equal(1f, Part<UISprite>(Host.Find("Item10"), "hand").alpha);
        // Days after the claimable one are greyed to 0.7 and ignore clicks.
        Assert.Equal(new Color(0.7f, 0.7f, 0.7f, 1.0f), Part<UISprite>(Host.Find("Item11"), "background").color);

        Click("Item11");
        Assert.Null(Window("BonusFlashWindow"));
        Click("Item10");
        Frames(30);
        // Day 10's reward is one of booster 4, saved under BoostNum4 and shown in the flash window
        // as "+ 1".
        Assert.Equal(1, Prefs("BoostNum4"));
        Assert.Equal("PropItem4", Part<UISprite>(Window("BonusFlashWindow"), "bonusIcon").spriteName);
        Assert.Equal("+ 1", Text(Window("BonusFlashWindow"), "bonusAmount"));
        Assert.Equal(1f, Part<UISprite>(Host.Find("Item10"), "claimed").alpha);

        Click("DailyBonusCloseButton");
        Assert.Null(Window("DailyBonusWindow"));
    }

    [Fact]
    public void SettingsAndEmail_OpenMailDraftsWithChannelAndStage()
    {
        Start(stage: 57);

        Click("SettingsButton");
        Frames(30);
        Assert.Equal(new Vector3(0, 0, -80), Pos(Window("SettingWindow")));
        Click("EmailButton");
        Assert.Null(Window("SettingWindow"));
        Frames(30);
        Assert.Equal(new Vector3(0, 0, -56), Pos(Window("EmailWindow")));

        // Each button opens a mail draft whose subject carries the channel, the stage number 57
        // and the topic, with spaces encoded as %20.
        Click("EmailPurchaseIssueButton");
        Click("EmailReportBugButton");
        Click("EmailSuggestionButton");
        Assert.Contains("OpenURL mailto:support@gamestudio.example?subject=缤纷乐消消-Official-57%20Purchase%20Issue&body=Describe%20your%20issue%20here", Output);
        Assert.Contains("OpenURL mailto:support@gamestudio.example?subject=缤纷乐消消-Official-57%20Bug%20Report&body=Reporduce%20steps", Output);
        Assert.Contains("OpenURL mailto:support@gamestudio.example?subject=缤纷乐消消-Official-57%20Suggestion&body=", Output);

        Click("EmailCloseButton");
        Assert.Null(Window("EmailWindow"));
    }

    [Fact]
    public void Facebook_LoginInviteMessagesAndFriendRequests()
    {
        // The friend is registered before Start so the request window can find their name later.
        FB.Friends["f1"] = "Ann";
        Start();
        Assert.Equal("FacebookConnectRewardButton", Host.Find("InviteButton").GetComponent<UISprite>().spriteName);

        // The first invite press only logs in, sending no request, and swaps the button sprite
        // from the connect reward to the invite.
        Click("InviteButton");
        Frames(1);
        Assert.True(FB.IsLoggedIn);
        Assert.Empty(FB.SentRequests);
        Assert.Equal("FacebookConnectInviteButton", Host.Find("InviteButton").GetComponent<UISprite>().spriteName);

        LifeManager.GetInstance().UseLife();
        // Once logged in, a press sends one request and rewards a life, taking lives from 4 back
        // to 5.
        Click("InviteButton");
        Assert.Single(FB.SentRequests);
        Assert.Equal(5, LifeManager.GetInstance().Lives);
        Assert.Equal(MessageWindow.MESSAGE_SHARE_REWARD, Warning);

        Click("MessagesButton");
        Frames(30);
        Assert.Equal(new Vector3(0, 0, -56), Pos(Window("FacebookMessageWindow")));
        Click("MessageCloseButton");
        Assert.Null(Window("FacebookMessageWindow"));

        LifeManager.GetInstance().UseLife();
        // The name argument is the text "null", so the shown name "Ann" comes from the friend
        // list. Type "1" gives a life, 4 becomes 5.
        Send("ShowFriendAppRequest", "f1", "null", "a life for you", "1");
        Frames(30);
        GameObject request = Window("FriendAppRequestWindow");
        Assert.Equal(new Vector3(0, 0, -60), Pos(request));
        Assert.Equal("Ann", Text(request, "FriendName-Label"));
        Assert.Equal("a life for you", Text(request, "Message-Label"));
        Assert.Same(FacebookPlayer.GetInstance()._playerMDefault, Part<UITexture>(request, "FriendProfile-Texture").material);
        Send("ConfirmFriendAppRequest");
        Assert.Null(Window("FriendAppRequestWindow"));
        Assert.Equal(5, LifeManager.GetInstance().Lives);

        // A "null" message keeps the previous message text. Type "2" sends a request back to f1
        // and gives no life.
        Send("ShowFriendAppRequest", "f1", "null", "null", "2");
        Assert.Equal("a life for you", Text(Window("FriendAppRequestWindow"), "Message-Label"));
        Send("ConfirmFriendAppRequest");
        Assert.Equal(new[] { "f1" }, FB.SentRequests.Last().Key);
        Assert.Equal(5, LifeManager.GetInstance().Lives);
    }

    [Fact]
    public void Pause_ThePauseWindowPausesAndClosingResumes()
    {
        Start();

        Send("ShowPauseWindow");
        // Pausing takes effect when the message arrives, before the window has tweened in.
        Assert.True(GameEngine.GetInstance().Paused);
        Frames(30);
        Assert.Equal(new Vector3(0, 0, -56), Pos(Window("PauseWindow")));

        Send("ClosePauseWindow");
        Assert.False(GameEngine.GetInstance().Paused);
        Assert.Null(Window("PauseWindow"));
    }

    [Fact]
    public void StageFailed_ShowsOnQuit_ThenCountsTheFailureAndNotesFreeLives()
    {
        Start(stage: 57);
        EnterStage();

        // Stage failure with "false" shows no window.
        Send("StageFailed", "false");
        Assert.Null(Window("StageFailedWindow"));

        Send("StageFailed", "true");
        Frames(30);
        Assert.Equal(new Vector3(0, 0, -57), Pos(Window("StageFailedWindow")));
        // The first failure also shows a one-time note about free lives and records that it was
        // shown.
        Assert.Equal("你失败了，不过别担心，第一个小时内是不会消耗生命的，放心玩吧！", Text(Window("TrainingWindowEx"), "message"));
        Assert.True(LifeManager.GetInstance().IsFirstFailedTrained());
    }

    [Fact]
    public void InGameBoosterWindows_PurchaseUnlockAndTraining()
    {
        Start(stage: 4);

        Send("ShowBoostPurchaseWindow", "3");
        Frames(30);
        GameObject purchase = Window("BoostPurchaseWindow");
        Assert.Equal(new Vector3(0, 0, -58), Pos(purchase));
        Assert.Equal("PropItem3", Part<UISprite>(purchase, "boostIcon").spriteName);
        // Booster 3 costs 36 in this window, and its index is kept as BackBoostIndex.
        Assert.Equal("36", Text(purchase, "price-Label"));
        Assert.Equal(3, MessageWindow.GetInstance().BackBoostIndex);
        Send("CloseBoostPurchaseWindow");
        // Closing takes more than 15 but no more than 30 frames, so the window is still found
        // halfway through.
        Frames(15);
        Assert.NotNull(Window("BoostPurchaseWindow"));
        Frames(15);
        Assert.Null(Window("BoostPurchaseWindow"));

        JMBoosterPanel.GetInstance().SetBoostEnable(1);
        // The flag and booster 1 are set first so the close can be seen clearing both and leaving
        // the stage view.
        UIManager.GetInstance().TweenToNextStageFlag = true;
        Send("ShowBoostUnlockWindow", "2", MessageWindow.MESSAGE_UNLOCK_BOOSTER_2);
        Frames(30);
        GameObject unlock = Window("BoostUnlockWindow");
        Assert.Equal(MessageWindow.MESSAGE_UNLOCK_BOOSTER_2, Text(unlock, "Message-Label"));
        Assert.Equal("PropItem2", Part<UISprite>(unlock, "propIcon").spriteName);
        Click("BoostUnlockCloseButton");
        Assert.Null(Window("BoostUnlockWindow"));
        Assert.False(UIManager.GetInstance().TweenToNextStageFlag);
        Assert.Equal(UIManager.VIEW_STAGE, UIManager.GetInstance().CurrentView);
        Assert.False(JMBoosterPanel.GetInstance().IsBoostEnable(1));

        // The training window is placed at the given x and y at depth -61, and its content is
        // offset to x -180.
        Send("ShowBoostTrainingWindow", "tap it", "100", "300");
        GameObject training = Window("BoostTrainingWindow");
        Assert.Equal(new Vector3(100, 300, -61), Pos(training));
        Assert.Equal(-180f, training.transform.Find("cObjs").localPosition.x);
        Assert.Equal("tap it", Text(training.transform.Find("cObjs").gameObject, "message"));
    }

    [Fact]
    public void OtherPopUps_SettleAtTheirDepths_AndTheSplashBannerStartsTheTimedPhase()
    {
        Start();

        // All six pop-ups are opened before any frames run, and each still settles at its own
        // depth.
        Send("ShowCrossPromotionWindow", "2");
        Send("ShowMiikWindow");
        Send("ShowDailySpinWindow");
        Send("ShowTouchToUseWindow");
        // Bonus type 7 with amount 3 shows the heart sprite and "+ 3".
        Send("ShowBonusFlashWindow", "7", "3");
        Send("ShowReviewWindow");
        Frames(30);
        Assert.Equal("CP_2", Part<UISprite>(Window("CrossPromotionWindow"), "snapshot").spriteName);
        Assert.Equal(new Vector3(0, 0, -80), Pos(Window("CrossPromotionWindow")));
        Assert.Equal(new Vector3(0, 0, -60), Pos(Window("MiikWindow")));
        Assert.Equal(new Vector3(0, 0, -60), Pos(Window("DailySpinWindow")));
        Assert.Equal(new Vector3(0, 0, -54), Pos(Window("TouchToUseWindow")));
        Assert.Equal("PopWindowLifeHeart", Part<UISprite>(Window("BonusFlashWindow"), "bonusIcon").spriteName);
        Assert.Equal("+ 3", Text(Window("BonusFlashWindow"), "bonusAmount"));
        Assert.Equal(new Vector3(0, 0, -60), Pos(Window("ReviewWindow")));
        Send("CloseReviewWindow");
        Frames(30);
        Assert.Null(Window("ReviewWindow"));

        Send("ShowSplashTimeBanner");
        Frames(30);
        Assert.Equal(new Vector3(0, 0, -60), Pos(Window("SplashTimeBanner")));
        // The banner is still up at 70 frames but gone by 130, and the timed phase starts only
        // once it has gone.
        Frames(40);
        Assert.NotNull(Window("SplashTimeBanner"));
        Frames(60);
        Assert.Null(Window("SplashTimeBanner"));
        Assert.True(GameEngine.GetInstance().SplashTimeStarted);
    }
}
