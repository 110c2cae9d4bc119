/*
 * Success popup for a cash-out: each show asks AsMgr, if an instance exists, for an interstitial
 * ad with a wait value of 1.
 */
using UnityEngine;

public class CashOutSuccessWindow : BaseUI {

    protected override void OnShow(params object[] param)
    {
        if(AsMgr.ins)
        AsMgr.ins.showInterstitialAdWaitTime("提现成功",1);
    }
    protected override void OnHide()
    {

    }
    protected override void OnInit()
    {

    }
    protected override void OnAwake()
    {

    }
    protected override void OnDestroy()
    {
    }

}
