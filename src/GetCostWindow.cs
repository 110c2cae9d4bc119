using UnityEngine.UI;

/// <summary>A coin reward: param is the coin and its CostType; the button takes it into NowScore.</summary>
public class GetCostWindow : BaseUI
{
    public Text lbCoin;
    private int coin;
    private CostType costType;

    protected override void OnShow(params object[] param)
    {
        coin = int.Parse(param[0].ToString());
        costType = (CostType)param[1];
        lbCoin.text = "+" + coin;
    }

    public void OnClickGet()
    {
        SyGameBasicData.NowScore += coin;
        if (costType == CostType.lihongBao)
        {
            SyGameGetCostData.HongbaoNum -= 1;
            SyGameOfflineData.waitHongbaoTime = 60;
        }
        GameEventConter.Instance.DispatchEvent(GMEventType.UpdateBottomBox);
        GameEventConter.Instance.DispatchEvent(GMEventType.ShowHand_TopCashOut);
        Hide();
    }
}
