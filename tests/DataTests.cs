/*
 * Checks saved-data rules without playing: the daily reset, the cash-piece type sequence, tier
 * completion and the saved plinko ball list. The constructor clears PlayerPrefs and loads the user
 * data, so each test starts from defaults.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The saved-data rules the jobs rest on, read from PlayerPrefs as at loading.</summary>
public class DataTests : GameTest
{
    public DataTests()
    {
        PlayerPrefs.DeleteAll();
        SyGameDataMgr.loading_UserData();
    }

    [Fact]
    public void DailyValuesStartAgainOnANewDayOnly()
    {
        SyGameGetCostData.RedBoxNum = 0;
        SyGameTurnTableData.TurnTable_FreeCoin = 0;
        SyGameMissonData.AddMissonNum("合成球");
        SyGameBasicData.NowScore = 50;
        SyGameDataMgr.loading_UserData();
        Assert.Equal(0, SyGameGetCostData.RedBoxNum);

        // Only a stored day before today resets the daily counts, to 3 red boxes and 1 free spin
        // coin, and clears the mission counts; the score is kept.
        PlayerPrefs.SetString("syGame_DataMgr_Day", DateTime.Now.AddDays(-1).ToShortDateString());
        SyGameDataMgr.loading_UserData();
        Assert.Equal(3, SyGameGetCostData.RedBoxNum);
        Assert.Equal(1, SyGameTurnTableData.TurnTable_FreeCoin);
        Assert.Equal(0, SyGameMissonData.GetNum("合成球"));
        Assert.Equal(50, SyGameBasicData.NowScore);
    }

    [Fact]
    public void CashPiecesAreSmallUntilTheCountRunsOutOrOneIsRare()
    {
        // The rare call gives type 2, the fourth plain call also gives 2, and later calls give 1;
        // the video counter ends at 1.
        Assert.Equal(new[] { 1, 2, 1, 2, 1, 1 }, new[] {
            SyGameGetCostData.OpenQiPanType(false), SyGameGetCostData.OpenQiPanType(true),
            SyGameGetCostData.OpenQiPanType(false), SyGameGetCostData.OpenQiPanType(false),
            SyGameGetCostData.OpenQiPanType(false), SyGameGetCostData.OpenQiPanType(false) });
        Assert.Equal(1, SyGameGetCostData.qiPan_VideoNum);
    }

    [Fact]
    public void ACashOutMarksItsTierDoneAndSpendsItsVideos()
    {
        SyGameCashDictiorData.nowVideoCount = 5;
        SyGameCashDictiorData.initForNet(new List<VideoCashOutData> { new VideoCashOutData { money = 80, video = 3, goods_id = 7 } });
        // Tier 7 needs 3 videos, so the count drops from 5 to 2.
        SyGameCashDictiorData.SuccessTixian(80, 7, false);
        Assert.True(SyGameCashDictiorData.isTixian(7));
        Assert.False(SyGameCashDictiorData.isTixian(1));
        Assert.Equal(2, SyGameCashDictiorData.nowVideoCount);
    }

    [Fact]
    public void SavedBallListSurvivesAReloadAndLosesOnlyTheFirstMatch()
    {
        SyGameBallData.AddBall(2);
        SyGameBallData.AddBall(3);
        SyGameBallData.AddBall(2);
        // Deleting 2 removes only the first 2 of 2, 3, 2, deleting 9 changes nothing, and the
        // reload keeps 3, 2.
        SyGameBallData.DelBall(2);
        SyGameBallData.DelBall(9);
        SyGameBallData.loading_UserData();
        Assert.Equal(new[] { 3, 2 }, SyGameBallData.BallList);
    }
}
