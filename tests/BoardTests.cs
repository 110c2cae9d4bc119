/*
 * Checks the merge board: saving and restoring the boxes, merging by drag, the lock while a merge
 * animates, the record level, reward offers, auto merge, the idle hand, buying with HP and the
 * cash pieces. Balls are placed through the Balls helper, which also raises BuyNum so that placing
 * them does not set off the buy level-up offer. Each drag names a source box and a target box by
 * scene path.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BoardTests : GameTest
{
    [Fact]
    public void BoardIsRestoredFromTheSavedBoxes()
    {
        Play(guide: 1);
        Run("click BtnBuy", "click BtnBuy");
        SyGameBasicData.HighestLevel = 3;
        SynthesisMgr.ins.addNewItem();
        Run("wait 0.1", "quit");
        // The saved boxes hold a ball level above zero, -1 for a cash piece and 0 for an empty
        // box: here two bought level-1 balls, one cash piece, then nothing.
        Assert.Equal(new[] { 1, 1, -1, 0 }, SyGameBasicData.SynthesisBox.Take(4));

        // The second start rebuilds each box from that saved list.
        Play(guide: 0);
        Assert.Equal(1, Item("L1").level);
        Assert.IsType<ItemBall>(Item("L2"));
        Assert.IsType<ChessPieceCashItem>(Item("L3"));
        Assert.Equal(-1, Item("L3").level);
        Assert.Null(Item("L4"));
    }

    [Fact]
    public void EqualBallsMergeAtTheGuidedStep()
    {
        Play(guide: 1);
        Run("click BtnBuy", "click BtnBuy");
        // Each guided buy moves the guide on one step, from 1 to 3, and the guided merge then
        // takes it to 4.
        Assert.Equal(3, SyGameBasicData.PlayerGuide);

        Run("drag Board/LeftBoxList/L2 Board/LeftBoxList/L1", "wait 0.6");
        Assert.Null(Item("L2"));
        Assert.Equal(2, Item("L1").level);
        Assert.Equal(2, SyGameBasicData.HighestLevel);
        Assert.Equal(4, SyGameBasicData.PlayerGuide);
    }

    [Fact]
    public void DropOnAnEmptyBoxOrAnotherLevelReturnsTheBall()
    {
        Play();
        Balls(1, 2);
        // Neither drop merges, because L5 is empty and L2 holds a level-2 ball, so the level-1
        // ball returns to the centre of its box.
        Run("drag Board/LeftBoxList/L1 Board/LeftBoxList/L5");
        Run("drag Board/LeftBoxList/L1 Board/LeftBoxList/L2", "wait 1");
        Assert.Equal(1, Item("L1").level);
        Assert.Equal(Vector3.zero, Item("L1").transform.localPosition);
        Assert.Equal(2, Item("L2").level);
        Assert.Null(Item("L5"));
    }

    [Fact]
    public void MergesAreLockedUntilTheLastOneCompletes()
    {
        Play();
        Balls(1, 1, 1, 1);
        // The second drag comes while the first merge still animates and is ignored, so L4 keeps
        // its level-1 ball; after 0.6 s the same drag merges.
        Run("drag Board/LeftBoxList/L2 Board/LeftBoxList/L1", "drag Board/LeftBoxList/L4 Board/LeftBoxList/L3");
        Assert.Equal(1, Item("L4").level);
        Run("wait 0.6", "drag Board/LeftBoxList/L4 Board/LeftBoxList/L3", "wait 0.6");
        Assert.Null(Item("L4"));
        Assert.Equal(2, Item("L3").level);
    }

    [Fact]
    public void NewRecordRaisesLowBallsAndShowsLevelUp()
    {
        Play();
        SyGameBasicData.HighestLevel = 11;
        // Merging two 11s sets the record to 12, and the low ball in L3 is raised from 1 to 3.
        Balls(11, 11, 1);
        Run("drag Board/LeftBoxList/L2 Board/LeftBoxList/L1", "wait 0.6");
        Assert.Equal(12, SyGameBasicData.HighestLevel);
        Assert.Equal(3, Item("L3").level);
        Assert.True(Shows("levelUp"));
    }

    [Fact]
    public void MergesBelowTheRecordCountTowardTheRewardAndTheVideoOffer()
    {
        Play();
        SyGameBasicData.HighestLevel = 5;
        Balls(1, 1, 1, 1);
        SyGameGetCostData.HeChengNum = 0;
        // With the counter at zero, a merge below the record of 5 offers 2500 and the counter
        // restarts at 5; the video counter reads 7 afterwards.
        Run("drag Board/LeftBoxList/L2 Board/LeftBoxList/L1", "wait 0.6");
        Assert.True(Shows("GetCost"));
        Assert.Equal("+2500", Text("UIMgr/GetCost/Coin"));
        Assert.Equal(5, SyGameGetCostData.HeChengNum);
        Assert.Equal(7, SyGameGetCostData.HeChengNumtoVideo);
        Run("click UIMgr/GetCost/btnGet");

        SyGameGetCostData.HeChengNumtoVideo = 0;
        // With the video counter at zero, the merge instead offers the merged level 2 raised to 3;
        // claiming it upgrades L3 and saves 3 in the third box.
        Run("drag Board/LeftBoxList/L4 Board/LeftBoxList/L3", "wait 0.6");
        Assert.True(Shows("commonReward"));
        Assert.Equal("3", Text("UIMgr/commonReward/Level"));
        Assert.Equal(4, SyGameGetCostData.Max_Hecheng_fullvideo);
        Assert.Equal(8, SyGameGetCostData.HeChengNumtoVideo);
        Run("wait 1", "click UIMgr/commonReward/btnGet", "wait 0.1");
        Assert.Equal(3, Item("L3").level);
        Assert.Equal(3, SyGameBasicData.SynthesisBox[2]);
    }

    [Fact]
    public void CompletedMergeFliesItsBallIntoThePlinko()
    {
        Play();
        Balls(1, 1);
        Run("drag Board/LeftBoxList/L2 Board/LeftBoxList/L1", "wait 0.6");
        // The merged ball stays on the board, and a ball of the same level and UUID joins the
        // plinko; the plinko list is saved, so both survive a quit.
        Assert.True(Find("Board/SynthesisLight").activeSelf);
        Assert.Equal(1, SyGameMissonData.GetNum("合成球"));
        Assert.Equal(new[] { 2 }, SyGameBallData.BallList);
        Ball ball = Balls().Single();
        Assert.Equal(2, ball.level);
        Assert.Equal(Item("L1").UUID, ball.UUID);
        Run("wait 1", "quit");
        Assert.Equal(new[] { 2 }, SyGameBallData.BallList);
        Assert.Equal(2, Item("L1").level);
    }

    [Fact]
    public void AutoMergeMergesAPairEveryTwoSecondsWhileNoWindowShows()
    {
        Play();
        Balls(1, 1, 2, 2, 2, 2);
        // Auto merge takes the first pair, L1 and L2, after about two seconds.
        Run("click BottomBox/btnAuto", "wait 2.1");
        Assert.Null(Item("L2"));
        // A drag merge while the auto merge animates is refused, and the auto merge completes.
        Run("drag Board/LeftBoxList/L4 Board/LeftBoxList/L3", "wait 0.6");
        Assert.Equal(2, Item("L1").level);
        Assert.Equal(2, Item("L4").level);
        Assert.Single(Balls());
        Assert.Equal(1, SyGameMissonData.GetNum("合成球"));
        // No auto merge starts while a drag merge animates.
        Run("wait 1.1", "drag Board/LeftBoxList/L4 Board/LeftBoxList/L3", "wait 0.6");
        Assert.Equal(3, Item("L3").level);
        Assert.Equal(2, SyGameMissonData.GetNum("合成球"));
        // While the dividends window shows, no auto merge runs, so L5 stays; after the window
        // closes, L5 merges into L1.
        Run("click BottomBox/btnDividents", "wait 2");
        Assert.NotNull(Item("L5"));
        Run("click UIMgr/Dividents/btnClose", "wait 2");
        Assert.Null(Item("L5"));
        Run("wait 1");
        // Traced: L1 is 3 (2 + 2 from L5), L3 is 3 from the drag, and L6 keeps its unpaired 2.
        Assert.Equal(new[] { 3, 0, 3, 0, 0, 2 }, SyGameBasicData.SynthesisBox.Take(6));
        // The two MaxLevel balls fill the empty L2 and L4 and are left unmerged, while the two 3s
        // merge into L1 at level 4.
        Balls(SyGameBasicData.MaxLevel, SyGameBasicData.MaxLevel);
        Run("wait 4.1");
        Assert.Equal(4, Item("L1").level);
        Assert.Equal(SyGameBasicData.MaxLevel, Item("L4").level);
    }

    [Fact]
    public void IdleHandPointsAtAPairElseAtTheBuyButton()
    {
        Play();
        Balls(1);
        Run("wait 5.1");
        // With no pair on the board, the idle hand points at the buy button after five seconds.
        Assert.Equal(Find("BtnBuy").transform.position, Find("Board/MoveHand").transform.position);

        Balls(1);
        // Placing a ball removes the hand, and the next idle hand sits between the matching pair
        // L1 and L2.
        Assert.Null(Find("Board/MoveHand"));
        Run("wait 5.1");
        Vector3 hand = Find("Board/MoveHand").transform.position;
        Assert.Equal(Box("L1").position.y, hand.y, 0.01);
        Assert.InRange(hand.x, Box("L1").position.x, Box("L2").position.x);
    }

    [Fact]
    public void BuyingTakesHPAndEveryBuyNumBuysOffersALevelUp()
    {
        Play(guide: 1);
        Run("click BtnBuy");
        // One buy takes one HP from the starting 10, and BuyNum reads 5 afterwards.
        Assert.Equal(9, SyGameBasicData.PlayerHP);
        Assert.Equal(1, Item("L1").level);
        Assert.Equal(5, SyGameGetCostData.BuyNum);
        Assert.Equal(2, SyGameBasicData.PlayerGuide);

        SyGameGetCostData.BuyNum = 0;
        // When BuyNum is zero, a buy opens the level-up offer and BuyNum restarts at 6; claiming
        // the offer raises the new ball to 2 and counts a cash video.
        Run("click BtnBuy");
        Assert.True(Shows("commonReward"));
        Assert.Equal(6, SyGameGetCostData.BuyNum);
        Run("click UIMgr/commonReward/btnGet");
        Assert.Equal(2, Item("L2").level);
        Assert.Equal(1, SyGameCashDictiorData.nowVideoCount);
    }

    [Fact]
    public void WithNoHPAVideoAddsHPUntilTheDailyVideosRunOut()
    {
        Play();
        SyGameBasicData.PlayerHP = 0;
        // At zero HP, a buy plays a video that adds 10 HP and uses one daily HP video, leaving 4;
        // with none left, the buy is refused.
        Run("click BtnBuy");
        Assert.Equal(10, SyGameBasicData.PlayerHP);
        Assert.Equal(4, SyGameGetCostData.ADDHP_VideoTime);
        Assert.Equal("+10", Text("UIMgr/AddLife/Tips"));

        SyGameBasicData.PlayerHP = 0;
        SyGameGetCostData.ADDHP_VideoTime = 0;
        Run("click BtnBuy");
        Assert.Equal(0, SyGameBasicData.PlayerHP);
        Assert.Equal("体力不足", News());
    }

    [Fact]
    public void AFullBoardRefusesABuy()
    {
        Play();
        // Twelve balls fill every box, so the buy is refused and no HP is spent.
        Balls(Enumerable.Range(1, 12).ToArray());
        Run("click BtnBuy");
        Assert.Equal(10, SyGameBasicData.PlayerHP);
        Assert.Equal("没有空位了", News());
    }

    [Fact]
    public void CashPiecesAppearFromLevelThreeUpToTheCap()
    {
        Play();
        // Below level 3, no cash piece appears in 31 s; from level 3 on, cash pieces appear until
        // three are on the board.
        Run("wait 31");
        Assert.Null(Item("L1"));

        SyGameBasicData.HighestLevel = 3;
        Run("wait 121");
        Assert.Equal(3, SyGameBasicData.SynthesisBox.Count(l => l < 0));
        Assert.Null(Item("L4"));

        int score = SyGameBasicData.NowScore;
        // Clicking a cash piece takes it off the board, and its reward pays 300.
        Run("click Board/LeftBoxList/L1/ChessPieceCashItem", "wait 0.1");
        Assert.Null(Item("L1"));
        Run("click UIMgr/GetCost/btnGet");
        Assert.Equal(score + 300, SyGameBasicData.NowScore);
    }

    [Fact]
    public void OtherBallsHideWhileALevelUpRewardShows()
    {
        Play();
        Balls(1, 1);
        SyGameGetCostData.BuyNum = 0;
        Run("click BtnBuy");
        // While the offer shows, the other balls lose their images and only the offered ball in L3
        // keeps one; closing the offer brings them back.
        Assert.Null(Find("Board/LeftBoxList/L1/Item/ImgItem"));
        Assert.NotNull(Find("Board/LeftBoxList/L3/Item/ImgItem"));
        Run("click UIMgr/commonReward/btnClose");
        Assert.NotNull(Find("Board/LeftBoxList/L1/Item/ImgItem"));
    }
}
