/*
 * Cash-out screen built around a row of tier buttons. Each button reports its tier data, which
 * decides the selected tier and whether the basic or the pass cash-out button is shown. OnInit
 * registers btnSwitchData as every button's callback and selects the first tier whose reported id
 * is positive; clicking a button later swaps in that tier's money, goods id and video requirement.
 * btnTixianEvent checks balance, tier and video coins before CashOutToPost sends the request, and
 * both outcomes refresh the view and reselect a tier.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CashOutWindow : BaseUI {

    public List<WalletWindow_VideoCashOutButton> cashOutButtons = new List<WalletWindow_VideoCashOutButton>();
    public wallet_ItemHr tipsBox = new wallet_ItemHr();
    int goodsid = 0;
    int cashMoney = 0;
    int needVideo = 0;

    public Text lbCash;
    public Text lbCash2;
    public Text MyVideoCoin;
    public Text NeedVideoCoin;
    public GameObject btnBasicCashOut;
    public GameObject btnPassCashOut;
    bool isEnoughCash = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Refreshed every frame, so the labels follow any score change made elsewhere.
        lbCash.text = "" + SyGameBasicData.NowScore;
        lbCash2.text = "≈" + SyGameBasicData.RateCash.ToString("0.00") + "元";

    }

    void btnSwitchData(int btnID, VideoCashOutData args)
    {
        cashMoney = args.money;
        goodsid = args.goods_id;
        needVideo = args.video;
        updateData();
        switchButton(btnID);
    }

    void updateData()
    {
        MyVideoCoin.text = ""+SyGameCashDictiorData.nowVideoCount;
        NeedVideoCoin.text = "" + needVideo;
        // cashMoney is divided by 100 and rounded to two places before the comparison: 150 is
        // compared as 1.50, and the balance must be at least that.
        isEnoughCash = SyGameBasicData.RateCash>= (float)(System.Math.Round(cashMoney / 100f, 2));

        // A goods id of -1 always shows the basic button. Other tiers show the pass button, and
        // the video tips box, only when the balance covers them.
        if(goodsid ==-1)
        {
            btnBasicCashOut.SetActive(true);
            btnPassCashOut.SetActive(false);
        }
        else
        {
            btnBasicCashOut.SetActive(!isEnoughCash);
            btnPassCashOut.SetActive(isEnoughCash);
        }

        if (goodsid != -1&& isEnoughCash)
        {
            tipsBox.gameObject.SetActive(true);
            tipsBox.UpdataData_Video(needVideo);
        }
        else
        {

            tipsBox.gameObject.SetActive(false);
        }
    }

    void switchButton(int btnID)
    {
        for (int i = 0; i < cashOutButtons.Count; i++)
        {
            // btnID is one-based: btnID 1 turns on index 0 and turns off every other button.
            cashOutButtons[i].IsOn = btnID == i + 1;
        }
    }

    /// <summary>
    /// Reselects after a cash-out attempt. Each button refreshes its data, and the first one whose
    /// id field is positive is turned on and has its change handler fired; all the others are
    /// turned off.
    /// </summary>
    void switchButton()
    {
        bool isBreak = false;
        Debug.Log("@???____switchButton");
        for (int i = 0; i < cashOutButtons.Count; i++)
        {
            object[] datas = cashOutButtons[i].UpdateLocalData();
            if (!isBreak && (int.Parse(datas[0].ToString()) > 0))
            {
                isBreak = true;
                cashOutButtons[i].IsOn = true;
                cashOutButtons[i].OnChangeValue();
            }
            else
            {
                cashOutButtons[i].IsOn = false;
            }
        }
    }


    public void CashOutToPost(){
		AsMgr.ins.uploadCash(cashMoney, goodsid, CashOutSucces, CashOutFail);
    }

    /// <summary>
    /// Records the success with SuccessTixian and takes cashMoney times 100 off the score. It then
    /// refreshes the labels and reselects the first tier that still reports a positive id.
    /// </summary>
    void CashOutSucces(){
        Debug.Log("@@@___CashOutSucces_" + cashMoney + "_" + goodsid);
        SyGameCashDictiorData.SuccessTixian(cashMoney, goodsid,true);
        SyGameBasicData.NowScore -= (cashMoney * 100);

        updateData();
        switchButton();
    }

    void CashOutFail()
    {
        updateData();
        switchButton();
    }
   
    public void btnTixianEvent()
    {

        // The checks run in order: enough balance, then a goods id above zero, then enough video
        // coins. The request is posted only when all three pass. A tier whose goods id is 0 or
        // below gets the message to cash out the earlier tier first.
        if (isEnoughCash)
        {
            if (goodsid > 0)
            {
                if (needVideo > SyGameCashDictiorData.nowVideoCount)
                {
                    CanvasNewsMgr.ins.showNews("视频币不足， 看视频提升进度");
                }
                else
                {
                    CashOutToPost();
                }
            }
            else
            {
                CanvasNewsMgr.ins.showNews("先提现上一个档位");
            }
        }
        else
        {
            CanvasNewsMgr.ins.showNews("当前余额不足，无法提现");
        }
        

    }


    public void OpenWalletDataWindow()
    {
        UIMgr.ins.ShowUI(GameUIType.walletData);
    }

    public void OpenwalletExplainWindow()
    {
        UIMgr.ins.ShowUI(GameUIType.walletExplain);

    }

    protected override void OnShow(params object[] param)
    {
        updateData();
    }
    protected override void OnHide()
    {

    }
    protected override void OnInit()
    {

        // Each button gets its zero-based index along with the callback. As the parse calls below
        // read it, datas holds the id, goods id, money and video count, in that order.
        bool isBreak = false;
        object[] showDatas = null;
        for (int i = 0; i < cashOutButtons.Count; i++)
        {
            cashOutButtons[i].Init(i, btnSwitchData);
            object[] datas = cashOutButtons[i].UpdateLocalData();
            int id = int.Parse(datas[0].ToString());
            if (!isBreak && id > 0)
            {
                isBreak = true;
                cashOutButtons[i].IsOn = true;
                showDatas = datas;
            }
            else
            {
                cashOutButtons[i].IsOn = false;
            }
        }

        // At least one button must report a positive id; with none, showDatas is still null here.
        goodsid = int.Parse(showDatas[1].ToString());
        cashMoney = int.Parse(showDatas[2].ToString());
        needVideo = int.Parse(showDatas[3].ToString());
        updateData();
    }

    protected override void OnAwake()
    {

    }

    protected override void OnDestroy()
    {
    }
}
