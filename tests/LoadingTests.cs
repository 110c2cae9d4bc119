/*
 * Checks the loading scene started directly through Host.Start: the progress bar for a signed-in
 * player, sign-in for a new player, the agreement window, the pooled common tips and the server
 * settings with their fallback. Tests without a server point at the free port chosen in the base
 * constructor, where nothing answers.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LoadingTests : GameTest
{
    [Fact]
    public void SignedInPlayerEntersBehindTheProgressBar()
    {
        Play();
        SyGameBasicData.NowScore = 1234;
        Run("quit");

        Host.Start();
        Run("wait 0.1");
        // At 0.1 s the bar is partly filled and the board is not yet loaded; by one second the
        // loading canvas is gone and the saved score shows.
        Assert.InRange(Find("Canvas/ProgressBg/Progress").GetComponent<Image>().fillAmount, 0.2f, 0.99f);
        Assert.Null(Find("Board"));
        Run("wait 1");
        Assert.Null(Find("Canvas"));
        Assert.NotNull(Find("Board"));
        Assert.Equal("1234", Text("PlayMgr/Score"));
    }

    [Fact]
    public void NewPlayerSignsInToEnter()
    {
        Host.Start();
        Run("wait 1");
        Assert.NotNull(Find("Canvas/Authorization"));
        Assert.Null(Find("Board"));

        Run("click Authorization", "wait 0.5");
        // Signing in starts the player at guide 1.
        Assert.True(SyGameUseInfo.checkHaveLogin());
        Assert.Equal(1, SyGameBasicData.PlayerGuide);
        Assert.NotNull(Find("Board"));
    }

    [Fact]
    public void AgreementOpensAtItsStartAndCloses()
    {
        Host.Start();
        Run("wait 1", "click btnAgreement");
        Assert.Equal(Vector3.zero, Find("Canvas/AgreementWindow/Content").transform.localPosition);
        Run("click Canvas/AgreementWindow/btnClose");
        Assert.Null(Find("Canvas/AgreementWindow"));
    }

    [Fact]
    public void CommonTipsHideAfterASecondAndAreReused()
    {
        Host.Start();
        Run("wait 1");
        loading._Ins.ShowCommonNews("one");
        loading._Ins.ShowCommonNews("two");
        Transform tips = loading._Ins.transform;
        // Each tip gets its own child while the others still show; after 1.1 s they hide, and the
        // next tip reuses a hidden child instead of adding one.
        Assert.Equal(2, tips.childCount);
        Run("wait 1.1");
        Assert.False(tips.GetChild(0).gameObject.activeSelf);

        loading._Ins.ShowCommonNews("three");
        Assert.Equal(2, tips.childCount);
        Assert.Equal("three", tips.GetChild(0).GetComponent<Text>().text);
    }

    [Fact]
    public void ServerSettingsGiveTiersCountersAndTheNewPlayerDay()
    {
        GameServer server = GameServer.Start(ServerTest.FreePort(out string url));
        try
        {
            Host.Start("--server", url);
            Run("wait 1");
            // The local server supplies a first tier of 11, a minimum of 50 and a max buy number
            // of 4, and marks today as the new-player day.
            Assert.Equal(11, SyGameCashDictiorData.tiers[0].goods_id);
            Assert.Equal(50, SyGameCashDictiorData.getMiniMoney(0));
            SyGameGetCostData.SetMaxBuyNum();
            Assert.Equal(4, SyGameGetCostData.BuyNum);
            Assert.True(SyGameDataMgr.isNewplayerUpload(DateTime.Now.ToShortDateString()));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void FailedOrRefusedSettingsFallBackToTheDeviceDate()
    {
        string today = DateTime.Now.ToShortDateString();
        Host.Start();
        Run("wait 1");
        Assert.True(SyGameDataMgr.isNewplayerUpload(today));
        // With no server, the minimum stays 30 and the new-player day is the device date.
        Assert.Equal(30, SyGameCashDictiorData.getMiniMoney(0));

        SyGameDataMgr.WriteSetData("");
        // An empty stored setting followed by a refusal answer with code 1 also keeps the device
        // date.
        typeof(loading).GetMethod("gameSettingBack", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(loading._Ins, new object[] { "{\"code\":1}" });
        Assert.True(SyGameDataMgr.isNewplayerUpload(today));
    }
}
