/*
 * Bottom button bar of the main screen. It keeps the red-dot badges for sign-in, wallet, turntable
 * and missions in step with shared game data, and opens the matching windows when its buttons are
 * pressed. Start draws the badges once and subscribes UpDataRedPoint to the UpdateBottomBox event,
 * so other code refreshes them by raising that event. Update also counts down the shared wallet
 * wait timer, which both the wallet badge and OpenWallet read.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasBottomBox : MonoBehaviour {

    public GameObject RedPoint_Sign;
    public GameObject RedPoint_Wallet;
    public GameObject RedPoint_TurnTable;
    public GameObject RedPoint_Misson;

    public Text RedPointNum_Sign;
    public Text RedPointNum_Wallet;
    public Text RedPointNum_TurnTable;
    public Text RedPointNum_Misson;


    // Use this for initialization
    void Start()
    {
        UpDataRedPoint();
        GameEventConter.Instance.AddEvent(GMEventType.UpdateBottomBox, UpDataRedPoint);
    }

	// Update is called once per frame
	void Update () {
	    // Counts down only while positive and clamps at zero, so the wallet badge and OpenWallet
	    // can treat zero as ready.
	    if(SyGameOfflineData.waitHongbaoTime>0)
        {
            SyGameOfflineData.waitHongbaoTime -= Time.deltaTime;
            if (SyGameOfflineData.waitHongbaoTime < 0)
            {
                SyGameOfflineData.waitHongbaoTime = 0;
            }
        }
	}

    /// <summary>
    /// args is unused; the optional parameter lets this method serve as an event handler. The
    /// sign-in badge shows when GetSigninType returns 0. The turntable count adds free coins to ad
    /// coins, but the badge itself depends on ad coins alone.
    /// </summary>
    public void UpDataRedPoint(object[] args = null)
    {
        RedPoint_Sign.SetActive(SyGameSigninData.GetSigninType() == 0);
        RedPointNum_Sign.text = "1";

        RedPoint_Wallet.SetActive(SyGameGetCostData.HongbaoNum > 0 && SyGameOfflineData.waitHongbaoTime<=0);
        RedPointNum_Wallet.text = "1";

        RedPoint_TurnTable.SetActive(SyGameTurnTableData.TurnTable_ADCoin > 0);
        RedPointNum_TurnTable.text = "" + (SyGameTurnTableData.TurnTable_ADCoin + SyGameTurnTableData.TurnTable_FreeCoin);

        RedPoint_Misson.SetActive(SyGameMissonData.haveComplete() > 0);
        RedPointNum_Misson.text = ""+SyGameMissonData.haveComplete();
    }

    public void OpenLevelCastOut()
    {
        UIMgr.ins.ShowUI(GameUIType.Dividents);
    }

    public void OpenWallet()
    {
        // There are three outcomes. With no red packets left, a come-back-tomorrow message shows.
        // While the timer runs, the rounded-up seconds show. Otherwise the GetCost window opens
        // with the video coin amount and the lihongBao cost type. The click is logged in every
        // case.
        if (SyGameGetCostData.HongbaoNum > 0)
        {
            if (SyGameOfflineData.waitHongbaoTime > 0)
            {
                //展示倒计时
                CanvasNewsMgr.ins.showNews(Mathf.CeilToInt(SyGameOfflineData.waitHongbaoTime) + "秒之后可领取");
            }
            else
            {
                UIMgr.ins.ShowUI(GameUIType.GetCost, SyGameBasicData.GetAddCoin(adType.Video), CostType.lihongBao);
            }
        }
        else
        {
            CanvasNewsMgr.ins.showNews("请明日再来!");
        }
        AsMgr.ins.statisticalYMEvents("mian_click", "领红包");
    }

    public void OpenEveryDay()
    {

    }

    public void OpenMission()
    {
        AsMgr.ins.statisticalYMEvents("renwu_click", "1");
        
        UIMgr.ins.ShowUI(GameUIType.Misson);
        AsMgr.ins.statisticalYMEvents("mian_click", "任务");
    }

    public void OpenTurnTableWindow()
    {
        AsMgr.ins.statisticalYMEvents("zhuanpan_click", "1");
        UIMgr.ins.ShowUI(GameUIType.turnTable);
        AsMgr.ins.statisticalYMEvents("mian_click", "转盘");
    }

    public void OpenIllustratedWindow()
    {
        AsMgr.ins.statisticalYMEvents("tujian_click", "1");
        UIMgr.ins.ShowUI(GameUIType.signin);
        AsMgr.ins.statisticalYMEvents("mian_click", "签到");
    }

    public void OpenAuto()
    {
        Debug.Log("@__OpenAuto_");
        SynthesisMgr.ins.OpenAutoSynthesis();
    }
}
