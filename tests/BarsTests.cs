/*
 * Plays the game through host text commands and checks the top and bottom bars: badge counts, the
 * rewards their windows pay into NowScore, the wallet countdown, the guide to the first cash-out,
 * offline saving, the cash-out tier rules and the local debug overlay. Each test calls Play first,
 * which starts the host and signs in, then reads results back through scene paths and the static
 * data classes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BarsTests : GameTest
{
    [Fact]
    public void BottomBarBadgesFollowSigninSpinsAndMissions()
    {
        Play();
        Assert.NotNull(Find("BottomBox/btnSignin/RedPoint"));
        // A new player starts with six free spins on the badge, and each spin takes one, so the
        // two spins below leave "4".
        Assert.Equal("6", Text("BottomBox/btnTurnTable/RedPoint/Num"));
        Assert.Null(Find("BottomBox/btnMission/RedPoint"));

        Run("click BottomBox/btnSignin", "click UIMgr/signin/btnSignin");
        Assert.Equal(100, SyGameBasicData.NowScore);
        Assert.Null(Find("BottomBox/btnSignin/RedPoint"));

        // Score goes from 100 after signing in to 300 after two spins, and one spin is counted as
        // a watched cash video.
        Run("click BottomBox/btnTurnTable", "click UIMgr/turnTable/btnSpin", "click UIMgr/turnTable/btnSpin");
        Assert.Equal(300, SyGameBasicData.NowScore);
        Assert.Equal("4", Text("BottomBox/btnTurnTable/RedPoint/Num"));
        Assert.Equal(1, SyGameCashDictiorData.nowVideoCount);
        Run("click UIMgr/turnTable/btnClose");

        // Ten merge counts complete one mission, so the mission badge shows one claimable reward.
        for (int i = 0; i < 10; i++) SyGameMissonData.AddMissonNum("合成球");
        Assert.Equal("1", Text("BottomBox/btnMission/RedPoint/Num"));
        Run("click BottomBox/btnMission");
        Assert.StartsWith("消除方块 0/20 | 合成球 10/10", Text("UIMgr/Misson/List").Replace("\n", " | "));
        // The two claims raise the score from 300 to 400, and the badge goes away because no
        // claimable mission is left.
        Run("click UIMgr/Misson/btnGet", "click UIMgr/Misson/btnGet");
        Assert.Equal(400, SyGameBasicData.NowScore);
        Assert.Null(Find("BottomBox/btnMission/RedPoint"));

        Run("click UIMgr/Misson/btnClose", "click BottomBox/btnDividents");
        Assert.True(Shows("Dividents"));
    }

    [Fact]
    public void WalletGivesAHongbaoThenWaitsAMinuteUntilNoneAreLeft()
    {
        Play();
        // Starting from no score, one red packet pays 500 and leaves nine of the daily count.
        Run("click BottomBox/btnWallet", "click UIMgr/GetCost/btnGet");
        Assert.Equal(500, SyGameBasicData.NowScore);
        Assert.Equal(9, SyGameGetCostData.HongbaoNum);
        Assert.Null(Find("BottomBox/btnWallet/RedPoint"));

        // The wallet then waits a minute: 30.5 s in, the tip still gives 30 s to go, and 30 s more
        // bring the wait to zero.
        Run("wait 30.5", "click BottomBox/btnWallet");
        Assert.Equal("30秒之后可领取", News());
        Assert.False(Shows("GetCost"));
        Run("wait 30");
        Assert.Equal(0, SyGameOfflineData.waitHongbaoTime);

        // With no red packets left, the wallet shows a come-back-tomorrow tip instead of opening.
        SyGameGetCostData.HongbaoNum = 0;
        Run("click BottomBox/btnWallet");
        Assert.Equal("请明日再来!", News());
        Assert.False(Shows("GetCost"));
    }

    [Fact]
    public void TopBarShowsGoldAndGuidesToTheFirstCashOut()
    {
        Play();
        SyGameBasicData.PlayerGold = 12345;
        Run("wait 0.1");
        // Gold is shown in units of ten thousand with two decimals: 12345 / 10000 = 1.2345, shown
        // as 1.23万.
        Assert.Equal("1.23万", Text("TopBox/Gold"));
        Assert.Null(Find("TopBox/btnCashOut/Hand"));
        Assert.Null(Find("TopBox/LocalTips"));

        // A score of 3001 after a claim puts the guiding hand on the cash-out button; opening
        // cash-out clears the hand, its badge and the flag behind them.
        SyGameBasicData.NowScore = 3001;
        Run("click BottomBox/btnWallet", "click UIMgr/GetCost/btnGet");
        Assert.NotNull(Find("TopBox/btnCashOut/Hand"));

        Run("click TopBox/btnCashOut");
        Assert.True(Shows("CashOut"));
        Assert.Null(Find("TopBox/btnCashOut/RedPoint"));
        Assert.Null(Find("TopBox/btnCashOut/Hand"));
        Assert.False(syGameOtherData.IsShowTixianPoint);
        Run("click TopBox/btnSetting", "click TopBox/btnDividents");
        Assert.True(Shows("Setting") && Shows("Dividents"));
    }

    [Fact]
    public void PauseSavesAndAResumeAfterFiveMinutesShowsTheOfflineWindow()
    {
        Play();
        Run("pause");
        Assert.True(PlayerPrefs.HasKey("syGame_Offline_QuitTime"));
        // A quit time four minutes back shows no offline window on resume, but six minutes back
        // does, so the threshold lies between the two.
        PlayerPrefs.SetString("syGame_Offline_QuitTime", DateTime.Now.AddMinutes(-4).Ticks.ToString());
        Run("resume", "wait 0.6");
        Assert.False(Shows("OffLine"));
        PlayerPrefs.SetString("syGame_Offline_QuitTime", DateTime.Now.AddMinutes(-6).Ticks.ToString());
        Run("resume", "wait 0.6");
        Assert.True(Shows("OffLine"));

        // Clearing data removes the saved score key.
        Run("quit", "click TopBox/btnClearData");
        Assert.False(PlayerPrefs.HasKey("syGame_NowScore"));
    }

    [Fact]
    public void CashOutRefusesWithoutCashVideosOrTheEarlierTier()
    {
        Play();
        Run("click TopBox/btnCashOut", "wait 0.1");
        Assert.True(Find("UIMgr/CashOut/Tiers/Tier1").GetComponent<Toggle>().isOn);
        Assert.Equal("0.3元", Text("UIMgr/CashOut/Tiers/Tier1/Cash"));
        // With no score, the first tier of 0.3元 is refused for low balance.
        Run("click UIMgr/CashOut/btnBasicCashOut");
        Assert.Equal("当前余额不足，无法提现", News());

        SyGameBasicData.NowScore = 20000;
        Run("click UIMgr/CashOut/Tiers/Tier2", "wait 0.1");
        Assert.False(Find("UIMgr/CashOut/Tiers/Tier1").GetComponent<Toggle>().isOn);
        // 20000 score reads as about 2.00元, so 10000 score stands for 1元 here.
        Assert.Equal("≈2.00元", Text("UIMgr/CashOut/Cash2"));
        Run("wait 1.1", "click UIMgr/CashOut/btnPassCashOut");
        Assert.Equal("先提现上一个档位", News());

        // Marking tier 1 done lets tier 2 pass the earlier-tier check, but tier 2 then needs three
        // cash videos and none have been watched.
        SyGameCashDictiorData.SuccessTixian(30, 1, false);
        Run("click TopBox/btnCashOut");
        Run("click UIMgr/CashOut/Tiers/Tier1", "click UIMgr/CashOut/Tiers/Tier2");
        Assert.Equal("0/3", Text("UIMgr/CashOut/Tips/Video"));
        Run("wait 1.1", "click UIMgr/CashOut/btnPassCashOut");
        Assert.Equal("视频币不足， 看视频提升进度", News());
    }

    [Fact]
    public void CashOutRequestPaysTheTierOrFailsBackToTheWindow()
    {
        GameServer server = GameServer.Start(ServerTest.FreePort(out string url));
        try
        {
            // The local server answers the cash-out: tier 11 is marked done, the score falls from
            // 20000 to 15000 and the window moves on to tier 2.
            Play(5, "--server", url);
            Assert.NotNull(Find("TopBox/ImgHead").GetComponent<Image>().sprite);
            SyGameBasicData.NowScore = 20000;
            Run("click TopBox/btnCashOut", "click UIMgr/CashOut/btnPassCashOut", "wait 0.1");
            Assert.True(SyGameCashDictiorData.isTixian(11));
            Assert.Equal(15000, SyGameBasicData.NowScore);
            Assert.True(Shows("CashOutSuccess"));
            Assert.True(Find("UIMgr/CashOut/Tiers/Tier2").GetComponent<Toggle>().isOn);
            Assert.Equal(1, SyGameGetCostData.InterNum);
        }
        finally { server.Stop(); }

        // With the server stopped the request fails: tier 12 stays undone, the 30000 score is
        // untouched and tier 2 stays selected.
        SyGameCashDictiorData.nowVideoCount = 2;
        SyGameBasicData.NowScore = 30000;
        Run("click UIMgr/CashOut/btnClose", "click TopBox/btnCashOut", "click UIMgr/CashOut/btnPassCashOut", "wait 0.1");
        Assert.False(SyGameCashDictiorData.isTixian(12));
        Assert.Equal(30000, SyGameBasicData.NowScore);
        Assert.True(Find("UIMgr/CashOut/Tiers/Tier2").GetComponent<Toggle>().isOn);
    }

    [Fact]
    public void ScoreLabelSpinningLightAndTheLocalDebugOverlay()
    {
        // The --local start shows the HP debug label and the local tips, and the light turns
        // between frames.
        Play(5, "--local");
        SyGameBasicData.NowScore = 777;
        float angle = Find("PlayMgr/Light").transform.rotation.eulerAngles.z;
        Run("wait 0.1");
        Assert.Equal("777", Text("PlayMgr/Score"));
        Assert.NotEqual(angle, Find("PlayMgr/Light").transform.rotation.eulerAngles.z);
        Assert.Contains("增加体力次数:5", Engine.GuiLabels);
        Assert.NotNull(Find("TopBox/LocalTips"));
    }
}
