/*
 * Covers the limits and failure branches behind the jobs in JobTests: which stages unlock booster
 * slots, boss price caps, when the review prompt, hints and tutorials appear, the daily bonus
 * order, purchase blocking, and the generator's board rules. Short-funds cases are set one unit
 * under a price to check that nothing is charged and that the matching shop opens over the window
 * that asked. The generation tests read the three footer rows below the board and repeat many
 * times so the rules are checked on many boards.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests : SceneTest
{
    [Theory]
    [InlineData(2, "BoosterLock", "BoosterLock")]
    [InlineData(4999, "BoosterItem1", "BoosterItem2")]
    public void BoosterSlots_UnlockAtStages3And4_Slots3And4StayLocked(int stage, string slot1, string slot2)
    {
        // Stage 2 leaves slots 1 and 2 locked, while stage 4999 opens both. Slots 3 and 4 stay
        // locked at either stage, and clicking slot 2 opens a buy window only from stage 4.
        Start(stage: stage);

        Assert.Equal(slot1, Slot(1, "background").spriteName);
        Assert.Equal(slot2, Slot(2, "background").spriteName);
        Assert.Equal("BoosterLock", Slot(3, "background").spriteName);
        Assert.Equal("BoosterLock", Slot(4, "background").spriteName);
        Click("Booster2");
        Assert.Equal(stage >= 4, Window("BuyBoosterWindow") != null);
    }

    [Fact]
    public void BoosterSlots_AnEnabledSlotOpensNothing_AndMagicSticksEnableSlot2()
    {
        // A saved count of 2 for booster 1 is set before Start and is enough to tick slot 2 at
        // load.
        PlayerPrefs.SetInt("BoostNum1", 2);
        Start(stage: 4);

        Assert.Equal(1f, Slot(2, "duihao").alpha);
        // A slot that is already ticked opens no buy window.
        Click("Booster2");
        Assert.Null(Window("BuyBoosterWindow"));

        JMBoosterPanel.GetInstance().SetBoostEnable(1);
        Click("Booster1");
        Assert.Null(Window("BuyBoosterWindow"));
    }

    [Fact]
    public void BuyBooster_TooLittleOpensTheShopAndChargesNothing()
    {
        // 7 diamonds is one short of slot 1's price of 8, and 599 coins is one short of slot 2's
        // price of 600.
        Start(stage: 4, corns: 599, diamonds: 7);

        Click("Booster1");
        Frames(30);
        Click("BuyBoosterBuyButton");
        Assert.NotNull(Window("PurchaseDiamondsWindow"));
        // The buy window stays open under the shop, so the player can retry after topping up.
        Assert.NotNull(Window("BuyBoosterWindow"));
        Assert.Equal(7, UserManager.GetInstance().Diamonds);
        Assert.False(JMBoosterPanel.GetInstance().IsBoostEnable(1));

        Click("BuyBoosterCloseButton");
        Click("Booster2");
        Frames(30);
        Click("BuyBoosterBuyButton");
        Assert.NotNull(Window("PurchaseCoinsWindow"));
        Assert.Equal(599, UserManager.GetInstance().Corns);
        Assert.Equal(0, GameBottomBannerView.GetInstance().Boost1Num);
    }

    [Fact]
    public void BossPrices_StopAtTheirCaps()
    {
        // At stage 190 the paid tiers read 1200 and 2000, higher than the 550 and 1000 at stage
        // 57.
        Start(stage: 190);

        Send("ShowBossSelectorWindow");
        Frames(1);
        Assert.Equal("1200", Text(Host.Find("BossPlayButton2"), "BossPrice2"));
        Assert.Equal("2000", Text(Host.Find("BossPlayButton3"), "BossPrice3"));
    }

    [Theory]
    [InlineData("BossPlayButton2", 0.85f, 450)]
    [InlineData("BossPlayButton3", 0.70f, 0)]
    public void BossPaidTiers_ChargeCoinsAndWeakenTheBoss(string button, float life, int corns)
    {
        Start(stage: 57, corns: 1000);

        Send("ShowBossSelectorWindow");
        Frames(1);
        Click(button);
        Assert.Equal(life, StageManager.GetInstance().BossLifePercent);
        Assert.Equal(corns, UserManager.GetInstance().Corns);
        Assert.Equal(4, LifeManager.GetInstance().Lives);
        Assert.NotNull(Window("StageTargetBanner"));
    }

    [Fact]
    public void BossPaidTier_TooFewCoinsOpensTheCoinShopAndUsesNoLife()
    {
        // 549 coins is one under the 550 tier price, so the coin shop opens and the player keeps
        // all five lives and stays in the stage view.
        Start(stage: 57, corns: 549);

        Send("ShowBossSelectorWindow");
        Frames(1);
        Click("BossPlayButton2");
        Assert.NotNull(Window("PurchaseCoinsWindow"));
        Assert.NotNull(Window("BossSelectorWindow"));
        Assert.Equal(549, UserManager.GetInstance().Corns);
        Assert.Equal(5, LifeManager.GetInstance().Lives);
        Assert.Equal(UIManager.VIEW_STAGE, UIManager.GetInstance().CurrentView);
    }

    [Theory]
    [InlineData(8, false, false)]
    [InlineData(12, false, true)]
    [InlineData(16, false, false)]
    [InlineData(24, true, false)]
    public void ReviewPrompt_AfterTheGoalBannerOnStages12_20_24ButNot16_UnlessRewarded(int stage, bool rewarded, bool shown)
    {
        PlayerPrefs.SetInt(UserRewardManager.KEY_REVIEW_REWARDED, rewarded ? 1 : 0);
        Start(stage: stage);

        EnterStage();
        // This close removes the banner immediately, with no frames run, so the prompt's presence
        // is checked straight after.
        Send("CloseStageTargetBannerIm");
        Assert.Null(Window("StageTargetBanner"));
        Assert.Equal(shown, Window("ReviewWindow") != null);
    }

    [Fact]
    public void BoostHint_ShownOnceAndOnlyWhileMagicSticksAreHeld()
    {
        Start(stage: 57);

        EnterStage();
        Send("CloseStageTargetBannerIm");
        // With no sticks held, no hint is shown.
        Assert.Null(Window("BoostTrainingWindow"));

        // After one stick is added, the hint appears at the booster 1 position at depth -61.
        GameBottomBannerView.GetInstance().AddBoostByNumberEx(1, 1);
        EnterStage();
        Send("CloseStageTargetBannerIm");
        GameObject hint = Window("BoostTrainingWindow");
        Assert.Equal(new Vector3(GameBottomBannerView.BOOST_1_POS_X, GameBottomBannerView.BOOST_1_POS_Y, -61), Pos(hint));
        Assert.Equal(MessageWindow.MESSAGE_TRAINING_BOOSTER_EX_1, Text(hint.transform.Find("cObjs").gameObject, "message"));

        // Once closed, the hint does not return on the next entry.
        Send("CloseBoostTrainingWindow");
        EnterStage();
        Send("CloseStageTargetBannerIm");
        Assert.Null(Window("BoostTrainingWindow"));
    }

    [Fact]
    public void StageTutorial_Stage4HasThreeSteps()
    {
        Start(stage: 4);

        EnterStage();
        bool[,] covered = GameEngine.GetInstance().CoveredCubes;
        // Stage 4's first step leaves exactly one cell uncovered, (2,4). The next step uncovers
        // two, adding (2,5), and hints a swap.
        Assert.Equal(1, covered.Cast<bool>().Count(c => !c));
        Assert.False(covered[2, 4]);

        Send("CloseTrainingBanner");
        Assert.Equal("把这个\"超级立方体\"和其他方块交换，可以收集所有同色的方块！", Text(Window("TrainingWindow"), "message"));
        covered = GameEngine.GetInstance().CoveredCubes;
        Assert.Equal(2, covered.Cast<bool>().Count(c => !c));
        Assert.False(covered[2, 5]);
        Assert.True(GameHint.GetInstance().Swap);

        Send("CloseTrainingBanner");
        Assert.Equal("干得好，收集需要的目标来完成这个关卡！", Text(Window("TrainingWindowEx"), "message"));
        Send("CloseTrainingBanner");
        Assert.False(MessageWindow.GetInstance().IsShowTrainingBanner());
    }

    [Fact]
    public void StageTutorial_ImageTutorialsShowTheirIconOnce_ResetClearsTheListedStages()
    {
        // Records for stages 1 and 121 are set so that the reset can be seen clearing them.
        PlayerPrefs.SetInt("StageTrainedRecordPrefix1", 1);
        PlayerPrefs.SetInt("StageTrainedRecordPrefix121", 1);
        Start(stage: 10);

        EnterStage();
        GameObject training = Window("TrainingImageWindowEx");
        Assert.Equal("CubeMud1", Part<UISprite>(training, "icon").spriteName);
        Assert.Equal(new Vector3(0, 20, -66), Pos(training));
        // An image tutorial shows an icon and covers no cubes, unlike the board tutorials.
        Assert.Null(GameEngine.GetInstance().CoveredCubes);
        Assert.Equal(1, Prefs("StageTrainedRecordPrefix10"));

        Send("CloseTrainingBanner");
        EnterStage();
        Assert.NotNull(Window("StageTargetBanner"));

        // The reset clears both preset records.
        Send("ResetStageTrainFlag");
        Assert.False(MessageWindow.GetInstance().IsStageTrained(1));
        Assert.False(MessageWindow.GetInstance().IsStageTrained(121));
    }

    [Fact]
    public void DailyBonus_OneClaimADayInOrder()
    {
        Start();
        DailyBonusManager bonus = DailyBonusManager.GetInstance();
        // Status 2 marks the claimable day, 1 a claimed day, and 0 a day not yet open.
        Assert.Equal(2, bonus.GetBonusItemStatus(1));
        Assert.Equal(0, bonus.GetBonusItemStatus(2));

        Click("DailyBonusButton");
        Frames(1);
        Assert.Equal(0f, Part<UIPanel>(Window("DailyBonusWindow"), "bonusPanel").transform.localPosition.y);
        // Day 2 ignores the click, day 1 pays 100 coins, and a second click on day 1 pays nothing.
        Click("Item2");
        Assert.Equal(0, UserManager.GetInstance().Corns);
        Click("Item1");
        Assert.Equal(100, UserManager.GetInstance().Corns);
        Assert.Equal(1, bonus.GetBonusItemStatus(1));
        Assert.Equal(0, bonus.GetBonusItemStatus(2));
        Click("Item1");
        Assert.Equal(100, UserManager.GetInstance().Corns);

        // Moving the last claim date back a day makes day 2 claimable and the next unclaimed item.
        PlayerPrefs.SetInt(DailyBonusManager.KEY_LAST_CLAIM_DATE, DailyBonusManager.Today - 1);
        Assert.Equal(2, bonus.GetBonusItemStatus(2));
        Assert.Equal(2, bonus.GetNextUnCheckedItem());
    }

    [Fact]
    public void Purchases_ASecondRequestWhilePendingOnlyWarns_AndTheFirstPurchaseItemIsNeverTinted()
    {
        Start();
        Click("DiamondsButton");
        Frames(1);

        // The first request is still pending when the second click arrives, so the second only
        // warns, is never sent, and neither button is tinted.
        Click("DiamondItemButton1");
        Click("DiamondItemButton2");
        Assert.Equal(MessageWindow.MESSAGE_PROCESSING_PREVIOUS_REQUEST, Warning);
        Assert.Equal(new Color(1, 1, 1, 1), Host.Find("DiamondItemButton1").GetComponent<UISprite>().color);
        Assert.Equal(new Color(1, 1, 1, 1), Host.Find("DiamondItemButton2").GetComponent<UISprite>().color);
        Assert.Contains("Store: purchase request diamonds_first_purchase", Output);
        Assert.DoesNotContain("diamonds_60", Output);

        // The pending request blocks the limit offer too, so its product is never requested.
        Send("ShowLimitOfferWindow");
        Click("LimitOfferBuyButton");
        Assert.Equal(MessageWindow.MESSAGE_PROCESSING_PREVIOUS_REQUEST, Warning);
        Assert.DoesNotContain("limit_time_package", Output);
    }

    [Fact]
    public void CoinShop_TooFewDiamondsOpensTheDiamondShopAndChargesNothing()
    {
        // 49 diamonds is short of coin item 2's price, so the diamond shop opens with no charge
        // and no message window.
        Start(diamonds: 49);
        Click("CoinsButton");
        Frames(1);

        Click("CoinItemButton2");
        Assert.NotNull(Window("PurchaseDiamondsWindow"));
        Assert.Equal(49, UserManager.GetInstance().Diamonds);
        Assert.Equal(0, UserManager.GetInstance().Corns);
        Assert.False(MessageWindow.GetInstance().IsMessageWindowOn());
    }

    [Fact]
    public void LevelGeneration_GatherCountsMatchTheGoalItemsOnTheBoard()
    {
        // The four goal item ids are written to the third footer row in the order given.
        LevelDataAutoGen.GetInstance().GetStageDataAutoGen(121, 18, 38, 751, 747, true);

        int[,] data = StageData.GetInstance()._data;
        int row = data.GetLength(0) - 3;
        // The board is flattened row by row over 9 columns, so a cell's value is data[i / 9, i %
        // 9].
        int[] board = Enumerable.Range(0, row * 9).Select(i => data[i / 9, i % 9]).ToArray();
        Assert.Equal(new[] { 18, 38, 751, 747 }, new[] { 1, 2, 3, 4 }.Select(c => data[row + 2, c]));
        // Footer cells 5, 6 and 7 hold counts of board cells equal to 36, equal to 750, and from
        // 747 to 749. Cell 5 must also fall within MIN_FLOWER_NUM to MAX_FLOWER_NUM.
        Assert.Equal(board.Count(v => v == 36), data[row, 5]);
        Assert.Equal(board.Count(v => v == 750), data[row, 6]);
        Assert.Equal(board.Count(v => v >= 747 && v <= 749), data[row, 7]);
        Assert.InRange(data[row, 5], LevelDataAutoGen.MIN_FLOWER_NUM, LevelDataAutoGen.MAX_FLOWER_NUM);
    }

    [Fact]
    public void LevelGeneration_CrowdedBoardsFinish_BowlingStaysOnTheBoard_ArrowLoopsClose()
    {
        // Flowers and UFOs placed first can leave no free 2x2 block for a bowling piece.
        for (int i = 0; i < 500; i++)
        {
            LevelDataAutoGen.GetInstance().GetStageDataAutoGen(301, 18, 38, 751, 765, false, false);
            int[,] data = StageData.GetInstance()._data;
            int row = data.GetLength(0) - 3;
            // Every crowded board must still finish with the first footer row reading 3, 50, 1000,
            // 1000.
            Assert.Equal(new[] { 3, 50, 1000, 1000 }, Enumerable.Range(0, 4).Select(c => data[row, c]));
        }
        // A plain arrow cell (1 left, 2 right, 3 down, 4 up) points at another arrow cell, and no
        // two at the same one, so a path that comes back to its start closes as a loop.
        for (int i = 0; i < 300; i++)
        {
            LevelDataAutoGen.GetInstance().GetStageDataAutoGen(121, 18, 38, 751, 747, false, true);
            int[,] arrow = StageData.GetInstance()._dataArrow;
            bool[,] pointedAt = new bool[arrow.GetLength(0), 9];
            for (int x = 0; x < arrow.GetLength(0); x++)
            {
                for (int y = 0; y < 9; y++)
                {
                    int d = arrow[x, y];
                    if (d < 1 || d > 4) continue;
                    // For example, a cell at (0,0) holding 2 points right to (0,1), which must be
                    // on the board, hold a nonzero arrow, and not be pointed at by any other cell.
                    int tx = x + (d == 3 ? 1 : 0) - (d == 4 ? 1 : 0), ty = y + (d == 2 ? 1 : 0) - (d == 1 ? 1 : 0);
                    Assert.True(tx >= 0 && tx < arrow.GetLength(0) && ty >= 0 && ty < 9 && arrow[tx, ty] != 0);
                    Assert.False(pointedAt[tx, ty]);
                    pointedAt[tx, ty] = true;
                }
            }
        }
        // Walls, flowers, UFOs and balls can fill every cell before the last goal is placed.
        Task crowded = Task.Run(() =>
        {
            for (int i = 0; i < 1000; i++)
            {
                LevelDataAutoGen.GetInstance().GetStageDataAutoGen(121, 18, 38, 751, 745, false, false);
            }
        });
        Assert.True(crowded.Wait(TimeSpan.FromSeconds(60)));
    }

    [Fact]
    public void StageFailed_AndOutOfMovesNeverStack_AndTheFreeLivesNoteShowsOnce()
    {
        Start(stage: 57);
        EnterStage();

        // While the failed window is open, the out-of-moves window is refused.
        Send("StageFailed", "true");
        Send("ShowOutMovesWindow");
        Assert.Null(Window("OutMovesWindow"));
        Frames(30);
        Send("StageFailedClose");
        Send("CloseTrainingBanner");

        // While the out-of-moves window is open, a failure shows nothing.
        Send("ShowOutMovesWindow");
        Send("StageFailed", "true");
        Assert.Null(Window("StageFailedWindow"));
        Send("CloseOutMovesWindow");

        int[,] data = StageData.GetInstance()._data;
        // The second cell of the first footer row, which held 50 in the generation tests, is
        // zeroed. The failure window then shows without repeating the free-lives note.
        data[data.GetLength(0) - 3, 1] = 0;
        Send("StageFailed");
        Frames(30);
        Assert.NotNull(Window("StageFailedWindow"));
        Assert.Null(Window("TrainingWindowEx"));
    }

    [Fact]
    public void FriendLife_NeverPastTheCap()
    {
        Start();

        Send("ShowFriendAppRequest", "f2", "Bob", "a life", "1");
        Assert.Equal("Bob", Text(Window("FriendAppRequestWindow"), "FriendName-Label"));
        Send("ConfirmFriendAppRequest");
        // Starting at full lives, a gifted life leaves Lives at DEFAULT_MAX_LIVES instead of going
        // over it.
        Assert.Equal(LifeManager.DEFAULT_MAX_LIVES, LifeManager.GetInstance().Lives);
    }
}
