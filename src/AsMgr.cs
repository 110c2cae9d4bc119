using System;
using SimpleJson;
using UnityEngine;

/// <summary>
/// The SDK bridge of the loading scene, kept across scenes: ads, analytics and WeChat sign-in go to
/// NativeSdk, game settings and cash-out to the game's server.
/// </summary>
public class AsMgr : MonoBehaviour
{
    public static AsMgr ins;

    void Awake()
    {
        ins = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>cb gets the server's answer, or "null" when the request fails.</summary>
    public void gameSetting(Action<string> cb)
    {
        JsonObject jsonObj = new JsonObject();
        jsonObj.Add("game", "kxpplhr");
        jsonObj.Add("os", 0);
        jsonObj.Add("channel", "tt");
        jsonObj.Add("option", "2");
        NetMgr.post("gameSetting", jsonObj.ToString(), cb, () => cb("null"));
    }

    /// <summary>Asks the server to pay a tier: ok on code 0, else fail.</summary>
    public void uploadCash(int money, int goodsId, Action ok, Action fail)
    {
        JsonObject jsonObj = new JsonObject();
        jsonObj.Add("openid", SyGameUseInfo.myData.openid);
        jsonObj.Add("money", money);
        jsonObj.Add("goods_id", goodsId);
        NetMgr.post("cash", jsonObj.ToString(), (string res) =>
        {
            JsonObject resObj = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(res);
            if (resObj.GetInt("code") == 0)
                ok();
            else
                fail();
        }, fail);
    }

    public void UploadforNewplay()
    {
        NativeSdk.Event("UploadforNewplay", SyGameUseInfo.myData.openid);
    }

    public void setTrackingRegisterWithAccountID()
    {
        NativeSdk.Event("setTrackingRegisterWithAccountID", SyGameUseInfo.myData.openid);
    }

    public void statisticalYMEvents(string eventId, string value)
    {
        NativeSdk.Event(eventId, value);
    }

    public void showSplashAd()
    {
        NativeSdk.ShowAd("splash", null);
    }

    public void showInterstitialAdWaitTime(string name, float waitTime)
    {
        SyGameGetCostData.InterNum += 1;
        NativeSdk.ShowAd(name, null);
    }

    /// <summary>A rewarded video; its completion counts toward cash-out, then done runs.</summary>
    public void showWindowAD(string name, Action done)
    {
        NativeSdk.ShowAd(name, () =>
        {
            SyGameCashDictiorData.nowVideoCount += 1;
            done();
        });
    }

    public void OnWX_login()
    {
        NativeSdk.WxLogin((openid, nickname, headImgUrl) =>
        {
            SyGameUseInfo.SetUserInfo(openid, nickname, headImgUrl);
            loading._Ins.AuthorizationSuccess();
        });
    }
}
