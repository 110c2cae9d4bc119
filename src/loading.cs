/*
 * Drives the loading screen. Start shows a splash ad, loads user data, then preloads the Game
 * scene but holds it at the activation step. If no login is found it shows the authorization UI,
 * and AuthorizationSuccess later releases the scene; otherwise the scene activates once loading
 * reaches 0.9. Alongside this, AsMgr.gameSetting returns a JSON config to gameSettingBack, which
 * stores settings and cash-out rules. It then works out today's date from the server timestamp, or
 * from the local clock as a fallback, to record first play and report players who count as new.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJson;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class loading : MonoBehaviour
{
    public static loading _Ins;

    AsyncOperation asyncOperation;
    public GameObject progressBackground;
    public Image progress;

    public GameObject Authorization;//授权登录
    public GameObject btnAgreement;
    public GameObject agreementWindow;  //协议弹窗
    public Transform agreementContent;

    void Awake()
    {
        _Ins = this;
    }

    void Start()
    {
        if (AsMgr.ins)
            AsMgr.ins.showSplashAd();
        // User data is loaded before GoToMap because GoToMap and loadScene read
        // SyGameBasicData.PlayerGuide.
        SyGameDataMgr.loading_UserData();
        GoToMap();
    }

    void Update()
    {

    }

    #region 加载场景
    public void GoToMap()
    {
        progressBackground.SetActive(true);
        agreementWindow.SetActive(false);
        Authorization.SetActive(false);
        btnAgreement.SetActive(false);
        if (AsMgr.ins)
        {
            AsMgr.ins.statisticalYMEvents("all_loading_start", "1");
            // PlayerGuide 0 marks a first run, which also logs the new-player loading event.
            if (SyGameBasicData.PlayerGuide == 0)
            {
                AsMgr.ins.statisticalYMEvents("new_loading_start", "1");
            }

            AsMgr.ins.gameSetting(gameSettingBack);//游戏设置
        }
        progress.fillAmount = 0;
        StartCoroutine(loadScene());
    }

    IEnumerator loadScene()
    {
        //预加载Game场景
        asyncOperation = SceneManager.LoadSceneAsync("Game");
        // With activation blocked, Unity stops progress at 0.9 and isDone stays false, so the loop
        // ends when progress reaches 0.9.
        asyncOperation.allowSceneActivation = false;
        while (!asyncOperation.isDone && asyncOperation.progress < 0.9f)
        {
            // The 0.1 offset makes the bar full at 0.9; e.g. progress 0.45 shows 0.55.
            progress.fillAmount = asyncOperation.progress + 0.1f;
            yield return null;
        }
        progress.fillAmount = 1;
        yield return new WaitForSeconds(0.1f);

        if (AsMgr.ins)
        {
            AsMgr.ins.statisticalYMEvents("all_loading_end", "1");
            if (SyGameBasicData.PlayerGuide == 0)
            {
                AsMgr.ins.statisticalYMEvents("new_loading_end", "1");
            }
        }

        progressBackground.SetActive(false);

        // Without a login the scene stays held. onAuthorization and then AuthorizationSuccess must
        // set allowSceneActivation to finish the switch.
        if (!SyGameUseInfo.checkHaveLogin())
        {
            Authorization.SetActive(true);
            btnAgreement.SetActive(true);
        }
        else
        {
            asyncOperation.allowSceneActivation = true;
        }
    }

    #endregion
    #region 游戏配置
    /// <summary>
    /// 系统计算 游戏是否是新玩家 防止长时间不玩 timestemp 无法获取
    /// </summary>
    void System_gameSetting()
    {
        //计算方案  根据时间戳  然后在转换时间
        DateTime dateTimeStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)); // 当地时区
        // Seconds since the local-time epoch are added back to the same epoch, giving today's
        // local date as a short date string.
        long set_timeStamp = (long)(DateTime.Now - dateTimeStart).TotalSeconds;
        string setTodayTime = dateTimeStart.AddSeconds(set_timeStamp).ToShortDateString();

        if (SyGameBasicData.PlayerGuide == 0)
        {
            // The date is written only on a first run (PlayerGuide 0); isNewplayerUpload then
            // compares stored data against today.
            SyGameDataMgr.WriteSetData(setTodayTime);
        }

        if (SyGameDataMgr.isNewplayerUpload(setTodayTime))
        {//符合新玩家特征
            AsMgr.ins.UploadforNewplay();
        }

    }


    #region 点击授权


    public void onAuthorization()
    {
        AsMgr.ins.OnWX_login();
    }
    #endregion
    #region 现网正式配置
    /// <summary>
    /// 展示通用提示  增加所有场景可调用方式
    /// </summary>
    /// <param name="news"></param>
    public void ShowCommonNews(string news)
    {
        // Reuses the first inactive child as the tip; a new NewsTipsItem is created under this
        // transform only when every child is active.
        int childCount = transform.childCount;
        bool haveItemForUse = false;
        for (int i = 0; i < childCount; i++)
        {
            if (!transform.GetChild(i).gameObject.activeSelf)
            {
                transform.GetChild(i).gameObject.SetActive(true);
                transform.GetChild(i).GetComponent<commonTips>().showNews(news);
                haveItemForUse = true;
                break;
            }
        }

        if (haveItemForUse)
            return;

        GameObject o = Instantiate(Resources.Load("Prefab/ItemPrefab/NewsTipsItem"), Vector3.zero, Quaternion.identity) as GameObject;
        o.transform.SetParent(transform);
        o.transform.localPosition = Vector3.zero;
        o.transform.localScale = Vector3.one;
        o.GetComponent<commonTips>().showNews(news);
    }

    /// <summary>
    /// 授权成功
    /// </summary>
    public void AuthorizationSuccess()
    {
        AsMgr.ins.UploadforNewplay();//直接进入新用户标准
        AsMgr.ins.setTrackingRegisterWithAccountID();//登录后udid更新
        // Needs loadScene to have started, since asyncOperation is only assigned there. Raising
        // PlayerGuide from 0 also stops the new-player loading events on later runs.
        SyGameBasicData.PlayerGuide++;
        asyncOperation.allowSceneActivation = true;
    }

    /// <summary>
    /// 游戏设置传回
    /// </summary>
    /// <param name="res"></param>
    private void gameSettingBack(string res)
    {
        // The literal string "null" signals a failed request and falls back to the local clock. An
        // actual null or empty string returns without any fallback.
        if (res == "null")
        {
            //游戏公共参数返回失败/返回不正常 取本地时间计算是否为新玩家
            System_gameSetting();
            return;
        }

        if (res == null || res == "")
        {
            return;
        }
        JsonObject jsonObj = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(res);
        if (jsonObj.GetInt("code") == 0)
        {//请求数据成功
            JsonObject jsonObjdata = jsonObj.GetJsonObject("data");

            //对应配置
            if (jsonObjdata.ContainsKey("game_setting"))
            {//参数存在
                JsonObject jsonObjSetting = jsonObjdata.GetJsonObject("game_setting");
                // Settings are stored before the cash rules. If game_setting is missing, no date
                // check runs at all.
                SyGameHttpSettingData.Build_HttpData(jsonObjSetting);

                if (jsonObjSetting.ContainsKey("cash_condition_3"))
                {
                    // Each cash_condition_3 entry becomes one VideoCashOutData with money, video,
                    // pass and goods_id, and the whole list replaces the cash table through
                    // initForNet.
                    List<VideoCashOutData> result = new List<VideoCashOutData>();
                    foreach (var arrayItem in jsonObjSetting.GetJsonArray("cash_condition_3"))
                    {
                        JsonObject itemObj = arrayItem as JsonObject;
                        VideoCashOutData itemData = new VideoCashOutData();
                        itemData.money = itemObj.GetInt("money");
                        itemData.video = itemObj.GetInt("video");
                        itemData.pass = itemObj.GetInt("pass");
                        itemData.goods_id = itemObj.GetInt("goods_id");
                        result.Add(itemData);
                    }

                    SyGameCashDictiorData.initForNet(result);
                }

                if (!SyGameDataMgr.isLocal)
                {//读本地字典不需要后面的匹配
                    if (jsonObjdata.ContainsKey("timestemp"))
                    {//服务器
                        // The server timestamp is read as milliseconds and divided by 1000, e.g.
                        // 5000 becomes 5 seconds, before it is added to the epoch.
                        long canUpload_timeStamp = jsonObjdata.GetLong("timestemp") / 1000;
                        DateTime dateTimeStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
                        string todayTime = dateTimeStart.AddSeconds(canUpload_timeStamp).ToShortDateString();

                        //服务器时间判定存储  新用户
                        if (SyGameDataMgr.getNewPlayerGuide() == 0)
                        {
                            // Here the first-run test uses SyGameDataMgr.getNewPlayerGuide()
                            // instead of SyGameBasicData.PlayerGuide.
                            SyGameDataMgr.WriteSetData(todayTime);
                        }

                        if (SyGameDataMgr.isNewplayerUpload(todayTime))
                        {//符合新玩家特征
                            AsMgr.ins.UploadforNewplay();
                        }
                    }
                }
                else
                {
                    // When SyGameDataMgr.isLocal is set, the server time is ignored and the
                    // local-clock path decides.
                    System_gameSetting();
                    return;
                }
            }

        }
        else
        {
            // A non-zero code falls back to the local clock.
            System_gameSetting();
        }


    }

    #endregion

    /// <summary>
    /// 上传游戏设置
    /// 旧版本
    /// </summary>
    private void Post_gameSetting()
    {
        JsonObject jsonObj = new JsonObject();
        jsonObj.Add("game", "kxpplhr");
        jsonObj.Add("os", 0);//0是Android;1是IOS
        jsonObj.Add("channel", "tt");//android wx:微信小游戏 ；ios:苹果  baidu  ：百度    oppo:oppo   tt:字节跳动  qq:腾讯  vivo：vivo  xm: 小米
        jsonObj.Add("option", "2");//表示是游戏初始化传入

        // Posts the request itself through NetMgr and parses cash_condition_2 instead of
        // cash_condition_3, without calling Build_HttpData. Both a non-zero code and the failure
        // callback fall back to System_gameSetting.
        NetMgr.post("gameSetting", jsonObj.ToString(), (string res) =>
        {
            if (res == null || res == "")
            {
                return;
            }
            JsonObject jsonResObj = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(res);
            if (jsonResObj.GetInt("code") == 0)
            {//请求数据成功

                JsonObject jsonObjdata = jsonResObj.GetJsonObject("data");
                Debug.Log("@__kxpplhr__" + jsonObjdata.ToString());

                //对应配置
                if (jsonObjdata.ContainsKey("game_setting"))
                {//参数存在
                    JsonObject jsonObjSetting = jsonObjdata.GetJsonObject("game_setting");


                    if (jsonObjSetting.ContainsKey("cash_condition_2"))
                    {
                        List<VideoCashOutData> result = new List<VideoCashOutData>();
                        foreach (var arrayItem in jsonObjSetting.GetJsonArray("cash_condition_2"))
                        {
                            JsonObject itemObj = arrayItem as JsonObject;
                            VideoCashOutData itemData = new VideoCashOutData();
                            itemData.money = itemObj.GetInt("money");
                            itemData.video = itemObj.GetInt("video");
                            itemData.pass = itemObj.GetInt("pass");
                            itemData.goods_id = itemObj.GetInt("goods_id");
                            result.Add(itemData);
                        }

                        SyGameCashDictiorData.initForNet(result);
                    }


                    if (!SyGameDataMgr.isLocal)
                    {//读本地字典不需要后面的匹配
                        if (jsonObjdata.ContainsKey("timestemp"))
                        {

                            long canUpload_timeStamp = jsonObjdata.GetLong("timestemp") / 1000;

                            DateTime dateTimeStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
                            string todayTime = dateTimeStart.AddSeconds(canUpload_timeStamp).ToShortDateString();

                            //服务器时间判定存储  新用户
                            if (SyGameDataMgr.getNewPlayerGuide() == 0)
                            {
                                SyGameDataMgr.WriteSetData(todayTime);
                            }

                            if (SyGameDataMgr.isNewplayerUpload(todayTime))
                            {//符合新玩家特征
                                AsMgr.ins.UploadforNewplay();
                            }
                        }
                    }
                }

            }
            else
            {
                System_gameSetting();
            }


        }, () =>
        {
            System_gameSetting();
        });
    }
    #endregion


    #region 打开关闭协议窗口
    public void OpenAgreementWindow()
    {
        agreementWindow.SetActive(true);
        // The agreement text is moved back to its origin each time the window opens.
        agreementContent.transform.localPosition = Vector3.zero;
    }
    public void CloseAgreementWindow()
    {
        agreementWindow.SetActive(false);
    }
    #endregion
}
