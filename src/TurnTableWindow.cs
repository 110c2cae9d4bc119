/// <summary>A spin uses a free spin, else an ad spin through a video; each gives GetAddCoin(Interstitial).</summary>
public class TurnTableWindow : BaseUI
{
    public void OnClickSpin()
    {
        if (SyGameTurnTableData.TurnTable_FreeCoin > 0)
        {
            SyGameTurnTableData.TurnTable_FreeCoin--;
            Reward();
        }
        else if (SyGameTurnTableData.TurnTable_ADCoin > 0)
        {
            AsMgr.ins.showWindowAD("转盘", () =>
            {
                SyGameTurnTableData.TurnTable_ADCoin--;
                Reward();
            });
        }
    }

    void Reward()
    {
        SyGameBasicData.NowScore += SyGameBasicData.GetAddCoin(adType.Interstitial);
        GameEventConter.Instance.DispatchEvent(GMEventType.UpdateBottomBox);
    }
}
