/*
 * Shows one line per daily mission, its name then count over target, and claims rewards: each
 * mission GetMisson accepts adds GetAddCoin(Interstitial) to NowScore, then the bottom box updates
 * and the list redraws.
 */
using UnityEngine.UI;

/// <summary>Lists the daily missions; the button claims the completed ones for GetAddCoin(Interstitial) each.</summary>
public class MissonWindow : BaseUI
{
    public Text lbMisson;

    protected override void OnShow(params object[] param)
    {
        lbMisson.text = "";
        foreach (string name in SyGameMissonData.Missons.Keys)
        {
            lbMisson.text += name + " " + SyGameMissonData.GetNum(name) + "/" + SyGameMissonData.Missons[name] + "\n";
        }
    }

    public void OnClickGet()
    {
        foreach (string name in SyGameMissonData.Missons.Keys)
        {
            if (SyGameMissonData.GetMisson(name))
                SyGameBasicData.NowScore += SyGameBasicData.GetAddCoin(adType.Interstitial);
        }
        GameEventConter.Instance.DispatchEvent(GMEventType.UpdateBottomBox);
        OnShow();
    }
}
